/*
 * Builds two example free surface actions, SFF1 in load case LC1 and SFF2 in LC2, over one polygon
 * defined by coordinates rather than by a model member. Each action carries a uniform pressure of
 * -1 kN/m². CreateLineCurve turns pairs of metre tuples into named two-point line curves, and four
 * of them form each boundary. The two actions differ in their validity settings and coordinate
 * system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Loads {
    /// <summary>
    /// The class <see cref="StructuralSurfaceActionFreeExample"/> creates an <see cref="AnalysisModel"/> with some example <see cref="StructuralSurfaceActionFree"/>.
    /// </summary>
    /// <seealso cref="BaseExample{T}" />
    public sealed class StructuralSurfaceActionFreeExample : BaseExample<StructuralSurfaceActionFree> {
        /// <summary>
        /// Creates the analysis objects.
        /// </summary>
        /// <param name="model">The analysis model.</param>
        /// <returns>
        /// The created analysis objects
        /// </returns>
        protected override IReadOnlyCollection<StructuralSurfaceActionFree> CreateAnalysisObjects(AnalysisModel model) {
            // Single throws InvalidOperationException if no load case, or more than one, is named
            // LC1 or LC2.
            StructuralLoadCase loadCase = model.OfType<StructuralLoadCase>().Single(x=>x.Name == "LC1");
            StructuralLoadCase loadCase2 = model.OfType<StructuralLoadCase>().Single(x=>x.Name == "LC2");
            // The four lines chain end to start: (2,17,5) to (2,14,5) to (8,14,0) to (8,17,0) and
            // back to (2,17,5) metres, a closed quadrilateral whose z falls from 5 to 0 as x goes
            // from 2 to 8.
            return new[] {
                new StructuralSurfaceActionFree(Guid.NewGuid(),"SFF1", loadCase, new []{
                    CreateLineCurve(1,(2,17,5), (2,14,5)),
                    CreateLineCurve(2,(2,14,5), (8,14,0)),
                    CreateLineCurve(3,(8,14,0), (8,17,0)),
                    CreateLineCurve(4,(8,17,0), (2,17,5)),
                }, new StructuralSurfaceActionFreeLoadUniform(Pressure.FromKilonewtonsPerSquareMeter(-1))) {
                    // SFF1 sets no ValidityFrom, ValidityTo or CoordinateSystem, so those keep
                    // their defaults.
                    Direction = ActionDirection.Z,
                    Validity = Validity.Both,
                    LocalZDirection = LocalZDirection.Down,
                    Location = Location.Length
                },
                new StructuralSurfaceActionFree(Guid.NewGuid(),"SFF2", loadCase2, new []{
                    CreateLineCurve(1,(2,17,5), (2,14,5)),
                    CreateLineCurve(2,(2,14,5), (8,14,0)),
                    CreateLineCurve(3,(8,14,0), (8,17,0)),
                    CreateLineCurve(4,(8,17,0), (2,17,5)),
                }, new StructuralSurfaceActionFreeLoadUniform(Pressure.FromKilonewtonsPerSquareMeter(-1))){
                    // With Validity set to FromTo, SFF2 supplies bounds of -3.4 m and 2.1 m, a
                    // span of 5.5 m.
                    Direction = ActionDirection.Z,
                    Validity = Validity.FromTo,
                    ValidityFrom = Length.FromMeters(-3.4),
                    ValidityTo = Length.FromMeters(2.1),
                    LocalZDirection = LocalZDirection.Down,
                    CoordinateSystem = FreeLoadCoordinateSystem.Global,
                    Location = Location.Length
                }
            };
        }

        /// <summary>
        /// For example, curve 2 from (2,14,5) to (8,14,0) yields points C2_Start and C2_End; every
        /// call creates new Coordinate objects, so corners shared by adjacent curves are separate
        /// instances.
        /// </summary>
        private Curve<Coordinate> CreateLineCurve(int curve, (double x,double y,double z) start, (double x,double y,double z) end) {
            return new Curve<Coordinate>(CurveGeometricalShape.Line, new[] {
                new Coordinate($"C{curve}_Start", Length.FromMeters(start.x), Length.FromMeters(start.y), Length.FromMeters(start.z)),
                new Coordinate($"C{curve}_End", Length.FromMeters(end.x), Length.FromMeters(end.y), Length.FromMeters(end.z)),
            });
        }
    }
}
