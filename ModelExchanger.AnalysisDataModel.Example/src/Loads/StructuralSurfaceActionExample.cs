/*
 * Builds five example surface actions, SF1 to SF5, by looking up objects that the model must
 * already contain and attaching new pressure loads to them. CreateAnalysisObjects overrides the
 * BaseExample hook. It first finds load case LC2, region R4 and distribution FL2 by name, then
 * indexes the surface members by name. Every action goes into LC2 with a new Guid, a negative
 * pressure in kN/m² and a local coordinate system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Loads {
    /// <summary>
    /// The class <see cref="StructuralSurfaceActionExample"/> creates an <see cref="AnalysisModel"/> with some example <see cref="StructuralSurfaceAction"/>.
    /// </summary>
    /// <seealso cref="BaseExample{T}" />
    public sealed class StructuralSurfaceActionExample : BaseExample<StructuralSurfaceAction> {
        /// <summary>
        /// Creates the analysis objects.
        /// </summary>
        /// <param name="model">The analysis model.</param>
        /// <returns>The created analysis objects</returns>
        protected override IReadOnlyCollection<StructuralSurfaceAction> CreateAnalysisObjects(AnalysisModel model) {
            // First returns the earliest match and throws InvalidOperationException when no object
            // has the name, so the model must already hold LC2, R4 and FL2; duplicate names are
            // tolerated here.
            StructuralLoadCase loadCase = model.OfType<StructuralLoadCase>().First(x => x.Name == "LC2");
            StructuralSurfaceMemberRegion location = model.OfType<StructuralSurfaceMemberRegion>().First(x=>x.Name == "R4");
            StructuralSurfaceActionDistribution load = model.OfType<StructuralSurfaceActionDistribution>().First(x => x.Name == "FL2");

            // ToDictionary throws ArgumentException if two surface members share a name, and the
            // indexer below throws KeyNotFoundException if S8, S5 or S6 is absent.
            var objects = model.OfType<StructuralSurfaceMember>().ToDictionary(x=>x.Name,x=>x);

            // SF1 to SF3 target surface members S8, S5 and S6, SF4 targets region R4 and SF5
            // passes distribution FL2 in that same argument; pressures range from -2 to -5 kN/m².
            return new[] {
                new StructuralSurfaceAction(Guid.NewGuid(), "SF1", Pressure.FromKilonewtonsPerSquareMeter(-2.5), objects["S8"], loadCase) {
                    // Of the five actions, only SF3 sets Type and only SF5 sets Location.
                    Direction = ActionDirection.Z,
                    CoordinateSystem = CoordinateSystem.Local
                },
                new StructuralSurfaceAction(Guid.NewGuid(),"SF2",Pressure.FromKilonewtonsPerSquareMeter(-2),objects["S5"],loadCase){
                    Direction = ActionDirection.Y,
                    CoordinateSystem = CoordinateSystem.Local
                },
                new StructuralSurfaceAction(Guid.NewGuid(),"SF3",Pressure.FromKilonewtonsPerSquareMeter(-3),objects["S6"],loadCase){
                    Direction = ActionDirection.X,
                    Type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard),
                    CoordinateSystem = CoordinateSystem.Local
                },
                new StructuralSurfaceAction(Guid.NewGuid(),"SF4",Pressure.FromKilonewtonsPerSquareMeter(-3),location,loadCase){
                    Direction = ActionDirection.Z,
                    CoordinateSystem = CoordinateSystem.Local
                },
                new StructuralSurfaceAction(Guid.NewGuid(),"SF5",Pressure.FromKilonewtonsPerSquareMeter(-5),load,loadCase){
                    Direction = ActionDirection.Z,
                    CoordinateSystem = CoordinateSystem.Local,
                    Location = Location.Length
                }
            };
        }
    }
}
