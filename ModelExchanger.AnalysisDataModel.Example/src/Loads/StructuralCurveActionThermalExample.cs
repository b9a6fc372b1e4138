/*
 * Builds four thermal actions in load case LC3, one each on B36, rib B37, B26 and B27. The first
 * two pass a single temperature to the constructor and the last two pass four. The actions
 * alternate between relative and absolute placement. All five lookups run before any action is
 * built, so one missing or repeated name stops the whole set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;

using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
	/// <inheritdoc />
    public sealed class StructuralCurveActionThermalExample :
		BaseExample<StructuralCurveActionThermal>
	{
		/// <inheritdoc />
        protected override IReadOnlyCollection<StructuralCurveActionThermal> CreateAnalysisObjects(
			AnalysisModel model)
		{
			// Each Single throws unless exactly one object of that type has the name. B36, B26 and
			// B27 must therefore be StructuralCurveMember objects already in the model, and B37 a
			// StructuralCurveMemberRib.
			StructuralCurveMember structuralCurveMember =
				model.OfType<StructuralCurveMember>().Single(record => record.Name == "B36");
			StructuralCurveMemberRib structuralCurveMemberRib =
				model.OfType<StructuralCurveMemberRib>().Single(record => record.Name == "B37");
			StructuralCurveMember structuralCurveMember2 =
				model.OfType<StructuralCurveMember>().Single(record => record.Name == "B26");
			StructuralCurveMember structuralCurveMember3 =
				model.OfType<StructuralCurveMember>().Single(record => record.Name == "B27");
			StructuralLoadCase loadCase =
				model.OfType<StructuralLoadCase>().Single(record => record.Name == "LC3");

			// LT1 and LT2 use the one-temperature constructor, with 50 °C and -25 °C. LT3 and LT4
			// use the four-temperature constructor, with their values passed in the order shown.
			return new StructuralCurveActionThermal[]
			       {
				       new StructuralCurveActionThermal(
					       Guid.NewGuid(),
					       "LT1",
					       structuralCurveMember,
					       loadCase,
					       UnitsNet.Temperature.FromDegreesCelsius(50))
					       {
						       // Relative 0 to 1 covers the whole member. The absolute actions
						       // cover 0 to 1.5 m on the rib, with Origin set to FromEnd, and 0.25
						       // to 2.25 m on B27, a 2 m stretch. Each action nulls the coordinate
						       // pair its CoordinateDefinition does not use.
						       CoordinateDefinition = CoordinateDefinition.Relative,
						       StartPointRelative = 0,
						       EndPointRelative = 1,
						       Origin = Origin.FromStart,
						       StartPointAbsolute = null,
						       EndPointAbsolute = null
					       },
				       new StructuralCurveActionThermal(
					       Guid.NewGuid(),
					       "LT2",
					       structuralCurveMemberRib,
					       loadCase,
					       UnitsNet.Temperature.FromDegreesCelsius(-25))
					       {
						       CoordinateDefinition = CoordinateDefinition.Absolute,
						       StartPointRelative = null,
						       EndPointRelative = null,
						       Origin = Origin.FromEnd,
						       StartPointAbsolute = UnitsNet.Length.FromMeters(0),
						       EndPointAbsolute = UnitsNet.Length.FromMeters(1.5)
					       },
				       new StructuralCurveActionThermal(
					       Guid.NewGuid(),
					       "LT3",
					       structuralCurveMember2,
					       loadCase,
					       UnitsNet.Temperature.FromDegreesCelsius(-15),
					       UnitsNet.Temperature.FromDegreesCelsius(25),
					       UnitsNet.Temperature.FromDegreesCelsius(10),
					       UnitsNet.Temperature.FromDegreesCelsius(-10))
					       {
						       CoordinateDefinition = CoordinateDefinition.Relative,
						       StartPointRelative = 0,
						       EndPointRelative = 1,
						       Origin = Origin.FromEnd,
						       StartPointAbsolute = null,
						       EndPointAbsolute = null
					       },
				       new StructuralCurveActionThermal(
					       Guid.NewGuid(),
					       "LT4",
					       structuralCurveMember3,
					       loadCase,
					       UnitsNet.Temperature.FromDegreesCelsius(-10),
					       UnitsNet.Temperature.FromDegreesCelsius(30),
					       UnitsNet.Temperature.FromDegreesCelsius(0),
					       UnitsNet.Temperature.FromDegreesCelsius(40))
					       {
						       CoordinateDefinition = CoordinateDefinition.Absolute,
						       StartPointRelative = null,
						       EndPointRelative = null,
						       Origin = Origin.FromStart,
						       StartPointAbsolute = UnitsNet.Length.FromMeters(0.25),
						       EndPointAbsolute = UnitsNet.Length.FromMeters(2.25)
					       }
			       };
		}
	}
}
