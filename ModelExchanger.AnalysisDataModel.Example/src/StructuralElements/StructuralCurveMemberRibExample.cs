/*
 * Builds sample structural elements (a rib, a varying curve member and several edge connections)
 * for a model that already has its cross sections, point connections, surfaces, openings and
 * regions in place. Each example class overrides CreateAnalysisObjects, which indexes the model's
 * existing objects by Name and then wires the new elements to them by looking up fixed names.
 * Those referenced objects must be added to the model before these examples run, and their names
 * must be unique per type.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Subtypes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;
using Structural = ModelExchanger.AnalysisDataModel.StructuralElements;
namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
    public sealed class StructuralCurveMemberRibExample : BaseExample<Structural.StructuralCurveMemberRib>
    {
        /// <summary>
        /// Returns a one-element array holding rib B37: a single straight curve from point N76 to
        /// N79, with cross section CS1 and surface S6.
        /// </summary>
        protected override IReadOnlyCollection<Structural.StructuralCurveMemberRib> CreateAnalysisObjects(AnalysisModel model)
        {
            // ToDictionary throws on two objects of the same type sharing a Name, and the later
            // name indexers throw KeyNotFoundException when a name is absent, so a missing or
            // duplicated prerequisite fails here rather than producing a partial rib.
            var crossSectionsDict = model.OfType<StructuralCrossSection>().ToDictionary(x => x.Name, x => x);
            var pointsDict = model.OfType<Structural.StructuralPointConnection>().ToDictionary(x => x.Name, x => x);
            var surfacesDict = model.OfType<Structural.StructuralSurfaceMember>().ToDictionary(x => x.Name, x => x);
            return new[]
            {
                new Structural.StructuralCurveMemberRib(Guid.NewGuid(), "B37", new []
                {
                    new Curve<Structural.StructuralPointConnection>(CurveGeometricalShape.Line,  new []
                    {
                        pointsDict["N76"],
                        pointsDict["N79"],
                    }),
                }, crossSectionsDict["CS1"], surfacesDict["S6"])
                {
                    // Left and right widths are given as plain numbers (2 and 1.5) and each
                    // matching Length property is set to null, so only the numeric form is
                    // supplied for every width.
                    Position = RibShape.LLeft,
                    WidthLeftForCheck = 2,
                    WidthLeftForCheckLength = null,
                    WidthLeftForForces = 2,
                    WidthLeftForForcesLength = null,
                    WidthRightForCheck = 1.5,
                    WidthRightForCheckLength = null,
                    WidthRightForForces = 1.5,
                    WidthRightForForcesLength = null,
                    EffectiveWidth = RibWidth.NumberOfThickness,
                }
            };
        }
    }

    public sealed class StructuralCurveMemberVaryingExample : BaseExample<Structural.StructuralCurveMemberVarying>
    {
        /// <summary>
        /// Builds one varying member, AD1, from three segments laid end to end.
        /// </summary>
        protected override IReadOnlyCollection<Structural.StructuralCurveMemberVarying> CreateAnalysisObjects(AnalysisModel model)
        {
            var crossSectionsDict = model.OfType<StructuralCrossSection>().ToDictionary(x => x.Name, x => x);

            // The element is collected in a List, which satisfies the IReadOnlyCollection return
            // type just as the arrays in the other examples do.
            var elements = new List<Structural.StructuralCurveMemberVarying>();
            // Segment spans are 0.25, 0.5 and 0.25, summing to 1.0. The outer segments keep CS1
            // throughout, while the middle one runs from CS1 to CS9, and each segment gets its own
            // CurveAlignment.
            elements.Add(new Structural.StructuralCurveMemberVarying(Guid.NewGuid(), "AD1", new[]
            {
                CreateArbitraryDefinitionSegment(crossSectionsDict["CS1"], 0.25, CurveAlignment.LeftBackTuned),
                CreateArbitraryDefinitionSegment(crossSectionsDict["CS1"], crossSectionsDict["CS9"], 0.5, CurveAlignment.BothEndsTuned),
                CreateArbitraryDefinitionSegment(crossSectionsDict["CS1"], 0.25, CurveAlignment.RightFrontTuned),
            }));

            return elements;
        }

        /// <summary>
        /// This overload passes a single cross section for a segment whose section does not change.
        /// </summary>
        private ArbitraryDefinitionSegment CreateArbitraryDefinitionSegment(StructuralCrossSection crossSection, double span, CurveAlignment alignment)
        {
            return new ArbitraryDefinitionSegment(crossSection, span, alignment);
        }

        /// <summary>
        /// This overload passes separate begin and end cross sections for a segment whose section
        /// changes along its span.
        /// </summary>
        private ArbitraryDefinitionSegment CreateArbitraryDefinitionSegment(StructuralCrossSection crossSectionBegin, StructuralCrossSection crossSectionEnd, double span, CurveAlignment alignment)
        {
            return new ArbitraryDefinitionSegment(crossSectionBegin, crossSectionEnd, span, alignment);
        }
    }

    public sealed class StructuralEdgeConnectionExample : BaseExample<Structural.StructuralEdgeConnection>
    {
        /// <summary>
        /// Returns six edge connections (Sle1 to Sle6) attached to surfaces, regions or an opening.
        /// The integer passed after the owner is forwarded to the constructor unchanged.
        /// </summary>
        protected override IReadOnlyCollection<Structural.StructuralEdgeConnection> CreateAnalysisObjects(AnalysisModel model)
        {
            var surfacesDict = model.OfType<Structural.StructuralSurfaceMember>().ToDictionary(x => x.Name, x => x);
            // With only a key selector, ToDictionary stores each object itself as the value, which
            // gives the same mapping as the x => x form above.
            var openingsDict = model.OfType<Structural.StructuralSurfaceMemberOpening>().ToDictionary(opening => opening.Name);
            var regionsDict = model.OfType<Structural.StructuralSurfaceMemberRegion>().ToDictionary(region => region.Name);

            // The lengths and the pressure are built once and shared across the connections below.
            // UnitsNet values are structs, so sharing them links nothing between the connections.
            Length length01 = Length.FromMeters(0.1);
            Length length015 = Length.FromMeters(0.15);
            Length length025 = Length.FromMeters(0.25);
            Length length03 = Length.FromMeters(0.3);
            Length length075 = Length.FromMeters(0.75);
            Pressure pressure10 = Pressure.FromMeganewtonsPerSquareMeter(10.0);

            // Sle1 and Sle2 set only rotation constraints and leave the coordinate properties at
            // their defaults. Sle3 to Sle6 choose a CoordinateDefinition and fill the matching
            // start/end pair (relative 0.0 to 1.0, or absolute lengths), setting the other pair to
            // null.
            return new[]
            {
                new Structural.StructuralEdgeConnection(Guid.NewGuid(), "Sle1", surfacesDict["S9"], 0)
                {
                    // Free constraints carry no stiffness value. Only Sle4's Flexible TranslationZ
                    // supplies one, pressure10, which is 10 MN/m².
                    RotationX = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                },
                new Structural.StructuralEdgeConnection(Guid.NewGuid(), "Sle2", surfacesDict["S10"], 0)
                {
                    RotationX = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                    RotationY = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                    RotationZ = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                },
                new Structural.StructuralEdgeConnection(Guid.NewGuid(), "Sle3", regionsDict["R4"], 3)
                {
                    CoordinateSystem = CoordinateSystem.Local,
                    CoordinateDefinition = CoordinateDefinition.Relative,
                    Origin = Origin.FromEnd,
                    StartPointRelative = 0.0,
                    EndPointRelative = 1.0,
                    StartPointAbsolute = null,
                    EndPointAbsolute = null,
                },
                new Structural.StructuralEdgeConnection(Guid.NewGuid(), "Sle4", regionsDict["R1"], 1)
                {
                    TranslationZ = new Constraint<Pressure?>(ConstraintType.Flexible, pressure10),
                    CoordinateSystem = CoordinateSystem.Global,
                    CoordinateDefinition = CoordinateDefinition.Absolute,
                    Origin = Origin.FromStart,
                    StartPointAbsolute = Length.Zero,
                    EndPointAbsolute = length075,
                    EndPointRelative = null,
                    StartPointRelative = null,
                },
                new Structural.StructuralEdgeConnection(Guid.NewGuid(), "Sle5", openingsDict["O6"], 3)
                {
                    TranslationY = new Constraint<Pressure?>(ConstraintType.Free),
                    RotationX = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                    RotationY = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                    RotationZ = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                    CoordinateSystem = CoordinateSystem.Local,
                    CoordinateDefinition = CoordinateDefinition.Absolute,
                    Origin = Origin.FromStart,
                    StartPointAbsolute = length01,
                    EndPointAbsolute = length025,
                    EndPointRelative = null,
                    StartPointRelative = null,
                },
                new Structural.StructuralEdgeConnection(Guid.NewGuid(), "Sle6", openingsDict["O6"], 3)
                {
                    TranslationX = new Constraint<Pressure?>(ConstraintType.Free),
                    TranslationY = new Constraint<Pressure?>(ConstraintType.Free),
                    RotationX = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                    RotationY = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                    RotationZ = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free),
                    CoordinateSystem = CoordinateSystem.Global,
                    CoordinateDefinition = CoordinateDefinition.Absolute,
                    Origin = Origin.FromEnd,
                    StartPointAbsolute = length015,
                    EndPointAbsolute = length03,
                    EndPointRelative = null,
                    StartPointRelative = null,
                }
            };
        }
    }
}
