/*
 * Builds sample surface members for an analysis model from materials and nodes that must already
 * be in that model. CreateAnalysisObjects indexes the model's StructuralMaterial and
 * StructuralPointConnection objects by name once. It passes those two dictionaries to the
 * builders, one for constant-thickness surfaces and one for varying-thickness surfaces, and
 * concatenates their output. Every lookup is by a fixed name such as "MAT1" or "N91", so any
 * missing name throws KeyNotFoundException at construction time.
 */
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
    /// <summary>
    /// Produces StructuralSurfaceMember objects through the CreateAnalysisObjects override; the two
    /// private builders share nothing but the dictionaries handed to them.
    /// </summary>
    public sealed class StructuralSurfaceMemberExample : BaseExample<StructuralSurfaceMember>
    {
        #region Methods

        /// <summary>
        /// Returns eleven surfaces: S1 to S10 from the constant-thickness builder, then S1v from
        /// the varying-thickness builder, in that order.
        /// </summary>
        protected override IReadOnlyCollection<StructuralSurfaceMember> CreateAnalysisObjects(AnalysisModel model)
        {
            // ToDictionary throws ArgumentException if two materials share a name, and
            // ArgumentNullException if a name is null, so material names in the model must be
            // unique and non-null.
            var materials = model.OfType<StructuralMaterial>().ToDictionary(
                material => material.Name,
                material => material);
            // The same uniqueness rule applies to node names; the builders rely on names like "N1"
            // resolving to exactly one node.
            var nodes = model.OfType<StructuralPointConnection>().ToDictionary(
                node => node.Name,
                node => node);

            // Concat is lazy, and ToList materializes the combined sequence into one list, so the
            // caller gets a fixed collection rather than a deferred query.
            return CreateSurfacesWithConstantThickness(materials, nodes).Concat(
                   CreateSurfacesWithVaryingThickness(materials, nodes)).ToList();
        }

        /// <summary>
        /// Builds ten surfaces, all with material MAT1. The thickness is a single Length: 18 mm for
        /// every surface except S6, which is 250 mm. Each outline is a closed chain of curves where
        /// each curve starts at the previous curve's end node and the last curve returns to the
        /// first node. For example, S1 runs N1→N2→N3→N4→N1. S3 and S4 are triangles with three
        /// curves. Surfaces share nodes and edges: the N3–N4 edge appears in S1, S3, S5 and S8,
        /// sometimes in reverse order.
        /// </summary>
        private IReadOnlyCollection<StructuralSurfaceMember> CreateSurfacesWithConstantThickness(
            IReadOnlyDictionary<string, StructuralMaterial> materials,
            IReadOnlyDictionary<string, StructuralPointConnection> nodes)
        {
            // Line curves take two nodes. S5's third curve is a ParaArc taking three nodes, N5,
            // N91 and N8, whose first and last still close the chain with its neighbours. Every
            // surface gets the same color string via ToColorUint. S8 adds an LCSAdjustment of type
            // XByVector with vector (-4, 1, 0) m. S10 uses vector (1, 0, 0) m with a 45 degree
            // Rotation. The other eight surfaces set no LCSAdjustment.
            IReadOnlyCollection<StructuralSurfaceMember> surfaces = new[]
            {
                new StructuralSurfaceMember(Guid.NewGuid(), "S1",
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N1"],nodes["N2"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N2"],nodes["N3"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N3"],nodes["N4"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N4"],nodes["N1"]})
                    },
                    materials["MAT1"],
                    Length.FromMillimeters(18)) { Color = "#FFFFFF00".ToColorUint() },
                new StructuralSurfaceMember(Guid.NewGuid(), "S2",
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N6"],nodes["N7"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N7"],nodes["N5"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N5"],nodes["N8"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N8"],nodes["N6"]})
                    },
                    materials["MAT1"],
                    Length.FromMillimeters(18)) { Color = "#FFFFFF00".ToColorUint() },
                new StructuralSurfaceMember(Guid.NewGuid(), "S3",
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N4"],nodes["N3"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N3"],nodes["N9"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N9"],nodes["N4"]})
                    },
                    materials["MAT1"],
                    Length.FromMillimeters(18)) { Color = "#FFFFFF00".ToColorUint() },
                new StructuralSurfaceMember(Guid.NewGuid(), "S4",
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N8"],nodes["N5"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N5"],nodes["N10"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N10"],nodes["N8"]})
                    },
                    materials["MAT1"],
                    Length.FromMillimeters(18)) { Color = "#FFFFFF00".ToColorUint() },
                new StructuralSurfaceMember(Guid.NewGuid(), "S5",
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N4"],nodes["N3"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N3"],nodes["N5"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.ParaArc,new[]{nodes["N5"],nodes["N91"],nodes["N8"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N8"],nodes["N4"]})
                    },
                    materials["MAT1"],
                    Length.FromMillimeters(18)) { Color = "#FFFFFF00".ToColorUint() },
                new StructuralSurfaceMember(Guid.NewGuid(), "S6",
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N1"],nodes["N2"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N2"],nodes["N7"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N7"],nodes["N6"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N6"],nodes["N1"]})
                    },
                    materials["MAT1"],
                    Length.FromMillimeters(250)) { Color = "#FFFFFF00".ToColorUint() },
                new StructuralSurfaceMember(Guid.NewGuid(), "S7",
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N6"],nodes["N1"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N1"],nodes["N4"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N4"],nodes["N8"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N8"],nodes["N6"]})
                    },
                    materials["MAT1"],
                    Length.FromMillimeters(18)) { Color = "#FFFFFF00".ToColorUint() },
                new StructuralSurfaceMember(Guid.NewGuid(), "S8",
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N60"],nodes["N61"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N61"],nodes["N3"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N3"],nodes["N4"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N4"],nodes["N60"]})
                    },
                    materials["MAT1"],
                    Length.FromMillimeters(18))
                { Color = "#FFFFFF00".ToColorUint() , LCSAdjustment = new LCSAdjustment<Member2DLCSType>(Member2DLCSType.XByVector) { X = Length.FromMeters(-4), Y = Length.FromMeters(1), Z = Length.Zero } },
                new StructuralSurfaceMember(Guid.NewGuid(), "S9",
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N1"],nodes["N62"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N62"],nodes["N60"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N60"],nodes["N4"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N4"],nodes["N1"]})
                    },
                    materials["MAT1"],
                    Length.FromMillimeters(18)) { Color = "#FFFFFF00".ToColorUint() },
                new StructuralSurfaceMember(Guid.NewGuid(), "S10",
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N62"],nodes["N63"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N63"],nodes["N64"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N64"],nodes["N60"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N60"],nodes["N62"]})
                    },
                    materials["MAT1"],
                    Length.FromMillimeters(18)) { Color = "#FFFFFF00".ToColorUint() , LCSAdjustment = new LCSAdjustment<Member2DLCSType>(Member2DLCSType.XByVector)
                        {X=  Length.FromMeters(1), Y = Length.Zero,Z=Length.Zero,Rotation = Angle.FromDegrees(45)}}
            };
            // The array is returned through the IReadOnlyCollection interface and holds exactly
            // the ten surfaces listed above.
            return surfaces;
        }

        /// <summary>
        /// Builds one surface, S1v, whose outline runs N3→N95→N96→N5→N3. Its thickness is not a
        /// single Length but a MemberThickness built from three node/value pairs: N3 at 300 mm, N5
        /// at 300 mm and N95 at 150 mm. The fourth outline node, N96, gets no thickness value.
        /// Unlike the constant-thickness surfaces, it sets no Color. It uses the same MAT1 material
        /// and the same name lookups, so N95 and N96 must also exist in the model.
        /// </summary>
        private IReadOnlyCollection<StructuralSurfaceMember> CreateSurfacesWithVaryingThickness(
            IReadOnlyDictionary<string, StructuralMaterial> materials,
            IReadOnlyDictionary<string, StructuralPointConnection> nodes)
        {
            // The MemberThickness argument takes the place of the Length used by the
            // constant-thickness constructor calls; its pairs are given as node then value, three
            // times.
            IReadOnlyCollection<StructuralSurfaceMember> surfacesVaryingThickness = new[]
            {
                new StructuralSurfaceMember(Guid.NewGuid(), "S1v",
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N3"],nodes["N95"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N95"],nodes["N96"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N96"],nodes["N5"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,new[]{nodes["N5"],nodes["N3"]})
                    },
                    materials["MAT1"],
                    new MemberThickness<StructuralPointConnection>(
                        nodes["N3"],Length.FromMillimeters(300),
                        nodes["N5"],Length.FromMillimeters(300),
                        nodes["N95"],Length.FromMillimeters(150)))
            };
            // Returns a one-element collection, which CreateAnalysisObjects appends after the ten
            // constant-thickness surfaces.
            return surfacesVaryingThickness;
        }

        #endregion
    }
}
