using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Loads {
    /// <summary>
    /// The class <see cref="StructuralSurfaceActionThermalExample"/> creates an <see cref="AnalysisModel"/> with some example <see cref="StructuralSurfaceActionThermal"/>.
    /// </summary>
    /// <seealso cref="BaseExample{T}" />
    public sealed class StructuralSurfaceActionThermalExample : BaseExample<StructuralSurfaceActionThermal> {
        /// <summary>
        /// Creates the analysis objects.
        /// </summary>
        /// <param name="model">The analysis model.</param>
        /// <returns>The created analysis objects</returns>
        protected override IReadOnlyCollection<StructuralSurfaceActionThermal> CreateAnalysisObjects(AnalysisModel model) {
            // Single throws unless exactly one match exists, so members, regions and load cases
            // must already be in the model.
            StructuralSurfaceMember location = model.OfType<StructuralSurfaceMember>().Single(x => x.Name == "S1");
            StructuralSurfaceMemberRegion location2 = model.OfType<StructuralSurfaceMemberRegion>().Single(x => x.Name == "R1");
            StructuralLoadCase loadCase = model.OfType<StructuralLoadCase>().Single(x => x.Name == "LC2");

            // LT1 puts a single 22 °C temperature on a member, while LT2 targets a region on its
            // parent member and passes two temperatures, zero and 100 °C.
            return new[] {
                new StructuralSurfaceActionThermal(Guid.NewGuid(),"LT1", location, loadCase, Temperature.FromDegreesCelsius(22)),
                new StructuralSurfaceActionThermal(Guid.NewGuid(),"LT2", location2.Member2D, location2, loadCase, Temperature.Zero, Temperature.FromDegreesCelsius(100))
            };
        }
    }
}
