/*
 * Builds four surface member regions, R1 to R4, on the surface member named S6, all using material
 * MAT1. Point connections, materials and surface members are first indexed by name, and every
 * reference below is a lookup in those dictionaries. Each region is bounded by four straight Line
 * curves that chain node to node and close back on the start, e.g. R1 runs N74→N75→N76→N77→N74.
 * The model must already hold S6, MAT1 and nodes N1, N2, N6, N7, N74–N83, N85 and N86.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
    /// <summary>
    /// Example producer for StructuralSurfaceMemberRegion, built on BaseExample.
    /// </summary>
    public sealed class StructuralSurfaceMemberRegionExample : BaseExample<StructuralSurfaceMemberRegion>
    {
        /// <summary>
        /// Returns new objects without changing the model. A new Guid is drawn for each region, so
        /// the ids differ on every call, while the names R1–R4 stay fixed.
        /// </summary>
        protected override IReadOnlyCollection<StructuralSurfaceMemberRegion> CreateAnalysisObjects(AnalysisModel model)
        {
            // ToDictionary throws ArgumentException if two point connections share a name. Names
            // must therefore be unique within each type for these lookups to work.
            var allConnectionsByName = model.OfType<StructuralPointConnection>().ToDictionary(x => x.Name, x => x);
            // All four regions take MAT1 from this dictionary, so the regions share one material
            // instance.
            var allMaterialsByName = model.OfType<StructuralMaterial>().ToDictionary(x => x.Name, x => x);

            // An indexer lookup throws KeyNotFoundException for an absent name such as S6. A
            // missing node or material stops the whole array from being built, not just one
            // region.
            var allSurfaceMembersByName = model.OfType<StructuralSurfaceMember>().ToDictionary(x => x.Name, x => x);

            // Each curve's second node is the next curve's first node, and the fourth curve ends
            // at the first curve's start. This keeps each boundary a closed four-sided loop. R3
            // and R4 reuse N6/N7 and N1/N2, which lie outside the N74–N86 block.
            return new[]
            {
                new StructuralSurfaceMemberRegion(Guid.NewGuid(), "R1", allSurfaceMembersByName["S6"],
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N74"], allConnectionsByName["N75"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N75"], allConnectionsByName["N76"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N76"], allConnectionsByName["N77"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N77"], allConnectionsByName["N74"]})
                    }, allMaterialsByName["MAT1"]),
                new StructuralSurfaceMemberRegion(Guid.NewGuid(), "R2", allSurfaceMembersByName["S6"],
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N78"], allConnectionsByName["N79"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N79"], allConnectionsByName["N80"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N80"], allConnectionsByName["N81"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N81"], allConnectionsByName["N78"]})
                    }, allMaterialsByName["MAT1"]),
                new StructuralSurfaceMemberRegion(Guid.NewGuid(), "R3", allSurfaceMembersByName["S6"],
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N6"], allConnectionsByName["N7"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N7"], allConnectionsByName["N82"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N82"], allConnectionsByName["N83"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N83"], allConnectionsByName["N6"]})
                    }, allMaterialsByName["MAT1"]),
                new StructuralSurfaceMemberRegion(Guid.NewGuid(), "R4", allSurfaceMembersByName["S6"],
                    new[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N1"], allConnectionsByName["N2"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N2"], allConnectionsByName["N86"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N86"], allConnectionsByName["N85"]}),
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line,
                            new[] {allConnectionsByName["N85"], allConnectionsByName["N1"]})
                    }, allMaterialsByName["MAT1"])
            };
        }
    }
}
