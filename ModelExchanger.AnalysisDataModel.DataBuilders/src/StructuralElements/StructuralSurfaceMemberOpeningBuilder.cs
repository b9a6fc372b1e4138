/*
 * Builds StructuralSurfaceMemberOpening objects, each an opening tied to a host surface member and
 * bounded by line curves. By default the host is a surface from StructuralSurfaceMemberBuilder.
 * The default boundary is a four-curve loop through four named nodes shared by every instance of
 * this builder. WithMember2D, WithCurves and WithNodes replace these defaults, and CreateModel
 * combines host, curves and parent id, taking the area from the curves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    public class StructuralSurfaceMemberOpeningBuilder : BuilderBase<StructuralSurfaceMemberOpening, StructuralSurfaceMemberOpeningBuilder>
    {
        /// <summary>
        /// Static, so these four node objects are created once and reused by the default curves of
        /// every opening builder.
        /// </summary>
        private static readonly IReadOnlyList<StructuralPointConnection> Nodes = new[]
        {
            new StructuralPointConnectionBuilder().WithName("N1").Build(),
            new StructuralPointConnectionBuilder().WithName("N2").Build(),
            new StructuralPointConnectionBuilder().WithName("N3").Build(),
            new StructuralPointConnectionBuilder().WithName("N4").Build()
        };

        /// <summary>
        /// A new default host surface for each builder instance; CreateModel throws if it has been
        /// replaced by null.
        /// </summary>
        private StructuralSurfaceMember surface = StructuralSurfaceMemberBuilder.Create();

        private IReadOnlyList<Curve<StructuralPointConnection>> curves = new[]
        {
            CurveBuilder<StructuralPointConnection>.Setup().WithNodesOfLine(Nodes[0], Nodes[1]).Build(),
            CurveBuilder<StructuralPointConnection>.Setup().WithNodesOfLine(Nodes[1], Nodes[2]).Build(),
            CurveBuilder<StructuralPointConnection>.Setup().WithNodesOfLine(Nodes[2], Nodes[3]).Build(),
            CurveBuilder<StructuralPointConnection>.Setup().WithNodesOfLine(Nodes[3], Nodes[0]).Build()
        };

        private Guid? parentId;

        protected override string NamePrefix => "O";

        public StructuralSurfaceMemberOpeningBuilder WithMember2D(StructuralSurfaceMember member2D)
        {
            surface = member2D;
            return this;
        }
        
        public StructuralSurfaceMemberOpeningBuilder WithCurves(IReadOnlyList<Curve<StructuralPointConnection>> curveList)
        {
            curves = curveList;
            return this;
        }

        /// <summary>
        /// Pairs each node with the next, stops once fewer than two remain, then adds a closing
        /// curve from the last node to the first. For A, B, C the loop gives A-B and B-C and stops
        /// at i=2, and the close adds C-A. One node gives a single curve from it to itself, and an
        /// empty array makes Last throw.
        /// </summary>
        public StructuralSurfaceMemberOpeningBuilder WithNodes(params StructuralPointConnection[] nodes)
        {
            var result = new List<Curve<StructuralPointConnection>>();

            for (var i = 0; i < nodes.Length; i++)
            {
                var combinedNodes = nodes.Skip(i).Take(2).ToArray();

                if (combinedNodes.Length != 2)
                    break;

                var curve = new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, combinedNodes);

                result.Add(curve);
            }

            result.Add(new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new[] { nodes.Last(), nodes.First() }));

            curves = result;
            return this;
        }

        public StructuralSurfaceMemberOpeningBuilder WithParentId(Guid? value)
        {
            this.parentId = value;
            return this;
        }

        protected override StructuralSurfaceMemberOpening CreateModel()
        {
            // With a null host, as WithMember2D(null) would leave it, an exception is thrown
            // instead of an opening being built.
            if (surface != null)
                return new StructuralSurfaceMemberOpening(Id, Name, surface, curves)
                {
                    Area = curves.CalculateArea(), ParentId = parentId
                };

            throw new Exception("No surface provided.");
        }
    }
}
