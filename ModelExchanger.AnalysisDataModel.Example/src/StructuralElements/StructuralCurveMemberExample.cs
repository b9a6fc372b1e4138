/*
 * Builds a fixed set of structural curve members for an example analysis model by looking up cross
 * sections, point connections and varying-member definitions that the model already holds, by
 * name. The single override first indexes those three object kinds into name-keyed dictionaries.
 * It then constructs every member in one array literal, each from one curve and one cross section.
 * The curve's shape and connections come from the point dictionary, and the section comes from the
 * section dictionary. Optional colour, local coordinate system adjustment, member type and
 * arbitrary definition are set through object initializers. Every referenced name must already be
 * in the model, so the objects it refers to have to be created first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
    /// <summary>
    /// Derives from the generic base with StructuralCurveMember as its type argument and overrides
    /// one method; it declares no fields, so each call works only from the model passed in.
    /// </summary>
    public sealed class StructuralCurveMemberExample : BaseExample<StructuralCurveMember>
    {
        /// <summary>
        /// Returns a new array on each call. Each member gets Guid.NewGuid(), so identifiers differ
        /// between calls while names, geometry and properties stay the same. All lookups run while
        /// the array literal is being evaluated, so a single missing name throws
        /// KeyNotFoundException and the method returns nothing at all.
        /// </summary>
        protected override IReadOnlyCollection<StructuralCurveMember> CreateAnalysisObjects(AnalysisModel model)
        {
            // OfType keeps only objects of the given type. ToDictionary throws ArgumentException
            // if two of them share a name and ArgumentNullException for a null name, so names
            // within each kind must be unique and non-null. Keying by name lets the members below
            // refer to sections as CS1, CS12 and so on instead of by position in the model.
            var crossSections = model.OfType<StructuralCrossSection>().ToDictionary(x => x.Name, x => x);
            // Connections are shared between members through this dictionary. N12 is an end of B1,
            // B5, B6, B28 and B29, and N14 is an end of B2, B6, B7, B30 and B31, so those members
            // all reference the same connection object as a common end.
            var pointConnections = model.OfType<StructuralPointConnection>().ToDictionary(x => x.Name, x => x);
            // Only AD1 is read from this dictionary, by B1. The dictionary is still built from
            // every varying definition in the model, so a duplicate or null name among them throws
            // here even though the other entries are never used.
            var arbitraryDefinitions = model.OfType<StructuralCurveMemberVarying>().ToDictionary(x => x.Name, x => x);

            // The literal holds 38 members, and each gets a one-element curve array. Straight
            // members use CurveGeometricalShape.Line with two connections listed start then end,
            // while B36 uses Arc3P with three connections. Names are not consecutive: B8, B9, B32
            // to B34 and B42 to B45 do not appear. The highest member number therefore does not
            // equal the member count. Several sections are reused, for example CS28 by B5 to B7
            // and CS26 by B35 to B38.
            return new[]
            {
                new StructuralCurveMember(Guid.NewGuid(), "B1", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N11"], pointConnections["N12"]})
                    }, crossSections["CS1"])
                    {Color = "#FF00E400".ToColorUint(), ArbitraryDefinition = arbitraryDefinitions["AD1"]},
                new StructuralCurveMember(Guid.NewGuid(), "B2", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N13"], pointConnections["N14"]})
                    }, crossSections["CS12"])
                    {
                        // B2 uses CurveLCSType.PointY with offsets X = 0, Y = 1 m and Z = 0, plus
                        // a 45 degree rotation. new Length(1, LengthUnit.Meter) here and
                        // Length.FromMeters(1) further down give the same quantity, one metre, so
                        // the two spellings can be swapped freely.
                        Color = "#FF00E400".ToColorUint(),
                        LCSAdjustment = new LCSAdjustment<CurveLCSType>(CurveLCSType.PointY)
                        {
                            X = Length.Zero,
                            Y = new Length(1, LengthUnit.Meter),
                            Z = Length.Zero,
                            Rotation = Angle.FromDegrees(45)
                        }
                    },
                new StructuralCurveMember(Guid.NewGuid(), "B3", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N15"], pointConnections["N17"]})
                    }, crossSections["CS23"])
                    {
                        // B3 sets only a colour and no adjustment, and it shares cross section
                        // CS23 with B39. ToColorUint turns each colour string into the value
                        // stored in Color. The same few strings repeat across members, so members
                        // meant to look alike share the literal.
                        Color = "#FF808080".ToColorUint()
                    },
                new StructuralCurveMember(Guid.NewGuid(), "B4", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N16"], pointConnections["N18"]})
                    }, crossSections["CS27"])
                    {
                        // B4 repeats B2's PointY offsets but leaves Rotation unset. Its rotation
                        // is therefore whatever LCSAdjustment holds by default rather than an
                        // explicit angle, which is the only difference from B2's adjustment.
                        Color = "#FF808080".ToColorUint(),
                        LCSAdjustment = new LCSAdjustment<CurveLCSType>(CurveLCSType.PointY)
                        {
                            X = Length.Zero,
                            Y = new Length(1, LengthUnit.Meter),
                            Z = Length.Zero
                        }
                    },
                new StructuralCurveMember(Guid.NewGuid(), "B5", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N9"], pointConnections["N12"]})
                    }, crossSections["CS28"])
                    {Color = "#FFFFFF00".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B6", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N12"], pointConnections["N14"]})
                    }, crossSections["CS28"])
                    {Color = "#FFFFFF00".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B7", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N14"], pointConnections["N10"]})
                    }, crossSections["CS28"])
                    {Color = "#FFFFFF00".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B10", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N21"], pointConnections["N22"]})
                    }, crossSections["CS2"])
                    {
                        // From B10 on, Rotation is written before the offsets. Initializer
                        // assignments run in the order written, but here each sets a separate
                        // property. B10 ends up with the same adjustment values as B2, 45 degrees
                        // and Y = 1 m, while using section CS2 instead of CS12.
                        Color = "#FFFF00FF".ToColorUint(),
                        LCSAdjustment = new LCSAdjustment<CurveLCSType>(CurveLCSType.PointY)
                        {
                            Rotation = Angle.FromDegrees(45),
                            X = Length.Zero,
                            Y = Length.FromMeters(1),
                            Z = Length.Zero
                        }
                    },
                new StructuralCurveMember(Guid.NewGuid(), "B11", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N23"], pointConnections["N24"]})
                    }, crossSections["CS3"])
                    {
                        // B11 keeps the same PointY offsets and changes only the angle, to 125
                        // degrees. Rotation is passed as degrees through Angle.FromDegrees, so the
                        // value is stored with its unit, not as a bare number.
                        Color = "#FFFF00FF".ToColorUint(),
                        LCSAdjustment = new LCSAdjustment<CurveLCSType>(CurveLCSType.PointY)
                        {
                            Rotation = Angle.FromDegrees(125),
                            X = Length.Zero,
                            Y = Length.FromMeters(1),
                            Z = Length.Zero
                        }
                    },
                new StructuralCurveMember(Guid.NewGuid(), "B12", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N25"], pointConnections["N26"]})
                    }, crossSections["CS4"])
                    {
                        // Angle.FromDegrees(360) stores 360 degrees as given and is not reduced to
                        // 0. Whether it then behaves like no rotation depends on whatever reads
                        // the adjustment. B12 and B13 both start at connection N25.
                        Color = "#FFFF00FF".ToColorUint(),
                        LCSAdjustment = new LCSAdjustment<CurveLCSType>(CurveLCSType.PointY)
                        {
                            Rotation = Angle.FromDegrees(360),
                            X = Length.Zero,
                            Y = Length.FromMeters(1),
                            Z = Length.Zero
                        }
                    },
                new StructuralCurveMember(Guid.NewGuid(), "B13", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N25"], pointConnections["N27"]})
                    }, crossSections["CS5"])
                    {
                        // B13 returns to a 45 degree rotation with section CS5 and shares its
                        // start connection N25 with B12. The two members therefore meet at N25
                        // with different sections and rotation settings.
                        Color = "#FFFF00FF".ToColorUint(),
                        LCSAdjustment = new LCSAdjustment<CurveLCSType>(CurveLCSType.PointY)
                        {
                            Rotation = Angle.FromDegrees(45),
                            X = Length.Zero,
                            Y = Length.FromMeters(1),
                            Z = Length.Zero
                        }
                    },
                new StructuralCurveMember(Guid.NewGuid(), "B14", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N23"], pointConnections["N28"]})
                    }, crossSections["CS6"])
                    {
                        // B14 uses 33 degrees and is the last member with an adjustment. From B15
                        // on, members set only a colour, or from B39 a Member1DType of Rafter,
                        // Column or Beam instead of a colour. B38 sets neither and keeps the
                        // constructor's defaults.
                        Color = "#FFFF00FF".ToColorUint(),
                        LCSAdjustment = new LCSAdjustment<CurveLCSType>(CurveLCSType.PointY)
                        {
                            Rotation = Angle.FromDegrees(33),
                            X = Length.Zero,
                            Y = Length.FromMeters(1),
                            Z = Length.Zero
                        }
                    },
                new StructuralCurveMember(Guid.NewGuid(), "B15", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N21"], pointConnections["N29"]})
                    }, crossSections["CS7"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B16", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N30"], pointConnections["N31"]})
                    }, crossSections["CS8"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B17", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N32"], pointConnections["N33"]})
                    }, crossSections["CS9"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B18", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N34"], pointConnections["N35"]})
                    }, crossSections["CS10"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B19", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N34"], pointConnections["N36"]})
                    }, crossSections["CS11"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B20", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N32"], pointConnections["N37"]})
                    }, crossSections["CS13"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B21", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N30"], pointConnections["N38"]})
                    }, crossSections["CS14"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B22", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N39"], pointConnections["N40"]})
                    }, crossSections["CS15"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B23", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N41"], pointConnections["N42"]})
                    }, crossSections["CS16"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B24", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N43"], pointConnections["N44"]})
                    }, crossSections["CS17"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B25", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N43"], pointConnections["N45"]})
                    }, crossSections["CS18"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B26", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N41"], pointConnections["N46"]})
                    }, crossSections["CS19"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B27", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N39"], pointConnections["N47"]})
                    }, crossSections["CS20"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B28", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N12"], pointConnections["N18"]})
                    }, crossSections["CS21"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B29", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N12"], pointConnections["N19"]})
                    }, crossSections["CS22"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B30", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N14"], pointConnections["N17"]})
                    }, crossSections["CS24"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B31", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N14"], pointConnections["N20"]})
                    }, crossSections["CS25"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B35", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N65"], pointConnections["N61"]})
                    }, crossSections["CS26"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B36", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Arc3P,
                            new[] {pointConnections["N10"], pointConnections["N92"], pointConnections["N91"]})
                    }, crossSections["CS26"])
                    {Color = "#FFFFFF00".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B37", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N95"], pointConnections["N97"]})
                    }, crossSections["CS26"])
                    {Color = "#FFFF00FF".ToColorUint()},
                new StructuralCurveMember(Guid.NewGuid(), "B38", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N96"], pointConnections["N98"]})
                    }, crossSections["CS26"]),
                new StructuralCurveMember(Guid.NewGuid(), "B39", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N84"], pointConnections["N5"]})
                    }, crossSections["CS23"])
                    {Type = Member1DType.Rafter},
                new StructuralCurveMember(Guid.NewGuid(), "B40", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N17"], pointConnections["N84"]})
                    }, crossSections["CS24"])
                    {Type = Member1DType.Column},
                new StructuralCurveMember(Guid.NewGuid(), "B41", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N5"], pointConnections["N15"]})
                    }, crossSections["CS24"])
                    {Type = Member1DType.Column},
                new StructuralCurveMember(Guid.NewGuid(), "B46", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N120"], pointConnections["N121"]})
                    }, crossSections["CS1"])
                    {Type = Member1DType.Beam},
                new StructuralCurveMember(Guid.NewGuid(), "B47", new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {pointConnections["N122"], pointConnections["N123"]})
                    }, crossSections["CS1"])
                    {Type = Member1DType.Beam}
            };
        }
    }
}
