/*
 * Builds two sample curve connections tied to objects already in the analysis model and found by
 * name: one on a curve member and one on a curve member rib. The model must already hold those
 * named objects when this runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnitsNet;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
	public sealed class StructuralCurveConnectionExample : BaseExample<StructuralCurveConnection>
	{
		protected override IReadOnlyCollection<StructuralCurveConnection> CreateAnalysisObjects(AnalysisModel model)
		{
            // ToDictionary throws if two curve members share a name, so names must be unique per
            // type. A missing key such as B4 makes the indexer below throw KeyNotFoundException.
            IReadOnlyDictionary<string, StructuralCurveMember> curveMembers = model.OfType<StructuralCurveMember>().ToDictionary(x => x.Name, x => x);
            IReadOnlyDictionary<string, StructuralCurveMemberRib> curveMemberRibs = model.OfType<StructuralCurveMemberRib>().ToDictionary(x => x.Name, x => x);
            
			// Slb2 uses the rib constructor instead of the member one. It sets only the three
			// rotations, each Free with no stiffness value given.
			return new StructuralCurveConnection[]
            {
                new StructuralCurveConnection
                (
					id: Guid.NewGuid(),
					name: "Slb1",
                    member: curveMembers["B4"]
                )
				{
					// Every degree of freedom of Slb1 is Free with zero stiffness. Its position is
					// absolute and measured from the member start, from 20 cm to 150 cm, so the
					// relative start and end stay null.
					TranslationX = new Constraint<Pressure?>(ConstraintType.Free, Pressure.Zero),
					TranslationY = new Constraint<Pressure?>(ConstraintType.Free, Pressure.Zero),
					TranslationZ = new Constraint<Pressure?>(ConstraintType.Free, Pressure.Zero),
					RotationX = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free, RotationalStiffnessPerLength.Zero),
					RotationY = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free, RotationalStiffnessPerLength.Zero),
					RotationZ = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free, RotationalStiffnessPerLength.Zero),
					Origin = Origin.FromStart,
					CoordinateDefinition = CoordinateDefinition.Absolute,
					StartPointRelative = null,
					StartPointAbsolute = Length.FromCentimeters(20.0),
					EndPointRelative = null,
					EndPointAbsolute = Length.FromCentimeters(150)
                },
                new StructuralCurveConnection
                (
                    id: Guid.NewGuid(),
                    name: "Slb2",
                    rib: curveMemberRibs["B37"]
                )
                {
                    RotationX = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                    RotationY = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                    RotationZ = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                },
            };
		}
	}
}
