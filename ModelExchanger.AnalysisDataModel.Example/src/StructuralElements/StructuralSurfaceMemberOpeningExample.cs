/*
 * Builds seven fixed openings from surface members and point connections that must already be in
 * the model passed to this CreateAnalysisObjects override of BaseExample. Both kinds of object are
 * first read from the model into name-keyed dictionaries. Each opening is then built from three
 * things: a fresh random Guid, its own name, and the surface member it belongs to. It also gets a
 * boundary of curves, and every end point of those curves is looked up by node name. Because of
 * the Guids, the identifiers change on every call, while the referenced members and nodes are the
 * model's existing instances.
 */
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
    /// <summary>
    /// Provides an example of how to use the <see cref="StructuralSurfaceMemberOpening"/> analysis object
    /// </summary>
    public sealed class StructuralSurfaceMemberOpeningExample : BaseExample<StructuralSurfaceMemberOpening>
    {
        /// <summary>
        /// Groups the creation of StructuralSurfaceMemberOpening analysis objects in a method.
        /// This is the method that needs to be overriden by any derived examples in order to create
        /// the needed analysis objects
        /// </summary>
        /// <param name="model">AnalysisModel with the StructuralSurfaceMember and StructuralPointConnection objects needed for the construction of the example</param>
        /// <returns>The created StructuralSurfaceMemberOpening objects</returns>
        protected override IReadOnlyCollection<StructuralSurfaceMemberOpening> CreateAnalysisObjects(AnalysisModel model)
        {
            // Surface members are indexed by Name so each opening can pick its parent member by
            // name. ToDictionary throws ArgumentException if two surface members in the model
            // share a name, and ArgumentNullException if any name is null. The model passed in
            // therefore needs unique, non-null surface member names, even for members that no
            // opening here refers to. If the model holds no surface members, the dictionary is
            // empty and the first lookup below fails.
            var structuralSurfaceMembers = model.OfType<StructuralSurfaceMember>()
                .ToDictionary(surface => surface.Name, surface => surface);
            // Point connections are indexed by Name in the same way, with the same rules. A
            // duplicate or null node name anywhere in the model stops the whole example, even if
            // no edge uses that node. The same node object is shared by the two edges that meet at
            // it. For example, N49 ends the first edge of O1 and starts the second, so both edges
            // refer to one instance rather than two equal copies.
            var pointConnections = model.OfType<StructuralPointConnection>()
                .ToDictionary(node => node.Name, node => node);

            // Each opening's curves form a closed chain: each curve starts where the previous one
            // ended, and the last one returns to the first start. For example, O1 runs N48→N49,
            // N49→N50, N50→N51, N51→N48. O2 starts with an Arc3P curve through N52, N93 and N53,
            // so N93 is a point on the arc, not a corner; three lines then lead back to N52. O1 to
            // O3 all belong to S7, O6 and O7 both belong to S1v, O4 belongs to S1 and O5 to S3. A
            // single missing name throws KeyNotFoundException, and then no openings are returned.
            return new[]
            {
                // O1
                new StructuralSurfaceMemberOpening(
                    System.Guid.NewGuid(),
                    "O1",
                    structuralSurfaceMembers["S7"],
                    new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N48"],
                                pointConnections["N49"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N49"],
                                pointConnections["N50"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N50"],
                                pointConnections["N51"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N51"],
                                pointConnections["N48"]
                            })
                    }),
                // O2
                new StructuralSurfaceMemberOpening(
                    System.Guid.NewGuid(),
                    "O2",
                    structuralSurfaceMembers["S7"],
                    new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Arc3P,
                            new[]
                            {
                                pointConnections["N52"],
                                pointConnections["N93"],
                                pointConnections["N53"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N53"],
                                pointConnections["N54"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N54"],
                                pointConnections["N55"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N55"],
                                pointConnections["N52"]
                            })
                    }),
                // O3
                new StructuralSurfaceMemberOpening(
                    System.Guid.NewGuid(),
                    "O3",
                    structuralSurfaceMembers["S7"],
                    new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N56"],
                                pointConnections["N57"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N57"],
                                pointConnections["N58"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N58"],
                                pointConnections["N59"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N59"],
                                pointConnections["N56"]
                            })
                    }),
                // O4
                new StructuralSurfaceMemberOpening(
                    System.Guid.NewGuid(),
                    "O4",
                    structuralSurfaceMembers["S1"],
                    new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N66"],
                                pointConnections["N67"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N67"],
                                pointConnections["N68"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N68"],
                                pointConnections["N69"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N69"],
                                pointConnections["N66"]
                            })
                    }),
                // O5
                new StructuralSurfaceMemberOpening(
                    System.Guid.NewGuid(),
                    "O5",
                    structuralSurfaceMembers["S3"],
                    new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N70"],
                                pointConnections["N71"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N71"],
                                pointConnections["N72"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N72"],
                                pointConnections["N73"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N73"],
                                pointConnections["N70"]
                            })
                    }),
                // O6
                new StructuralSurfaceMemberOpening(
                    System.Guid.NewGuid(),
                    "O6",
                    structuralSurfaceMembers["S1v"],
                    new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N99"],
                                pointConnections["N100"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N100"],
                                pointConnections["N101"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N101"],
                                pointConnections["N102"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N102"],
                                pointConnections["N99"]
                            })
                    }),
                // O7
                new StructuralSurfaceMemberOpening(
                    System.Guid.NewGuid(),
                    "O7",
                    structuralSurfaceMembers["S1v"],
                    new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N103"],
                                pointConnections["N104"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N104"],
                                pointConnections["N105"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N105"],
                                pointConnections["N106"]
                            }),
                        new Curve<StructuralPointConnection>(
                            CurveGeometricalShape.Line,
                            new[]
                            {
                                pointConnections["N106"],
                                pointConnections["N103"]
                            })
                    })
            };
        }
    }
}
