/*
 * Builds a Curve<TCoordinate> from a shape and its node list. The nodes may be plain coordinates
 * or point connections, and two nodes are generated when none are given. BuildLineCurvesFromNodes
 * turns a node list into a closed loop of line curves.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GarveNor.DataBuilders;

using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;

using ModelExchanger.AnalysisDataModel.Subtypes;

using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes
{
    public class CurveBuilder<TCoordinate> : BuilderBase<Curve<TCoordinate>, CurveBuilder<TCoordinate>>
        where TCoordinate : class, ICoordinate
    {
        private CurveGeometricalShape _shape;
        private IReadOnlyList<TCoordinate> _nodes;

        protected override string NamePrefix => "";

        public CurveBuilder<TCoordinate> WithNodesOfLine(TCoordinate coordinateStart, TCoordinate coordinateEnd)
        {
            _nodes = new List<TCoordinate> { coordinateStart, coordinateEnd }.AsReadOnly();
            _shape = CurveGeometricalShape.Line;
            return this;
        }

        public CurveBuilder<TCoordinate> WithNodesOfArc3P(TCoordinate coordinateStart, TCoordinate coordinateMiddle, TCoordinate coordinateEnd)
        {
            _nodes = new[] { coordinateStart, coordinateMiddle, coordinateEnd };
            _shape = CurveGeometricalShape.Arc3P;
            return this;
        }

        /// <summary>
        /// When no shape was set, _shape is the enum's default value.
        /// </summary>
        protected override Curve<TCoordinate> CreateModel()
        {
            if (_nodes == null)
            {
                // The type check is exact, so a subclass of StructuralPointConnection takes the
                // coordinate branch. The cast through object compiles for any TCoordinate, but it
                // only succeeds at run time when the created list really holds TCoordinate.
                if (typeof(TCoordinate) == typeof(StructuralPointConnection))
                {
                    _nodes = (IReadOnlyList<TCoordinate>)(object)StructuralPointConnectionBuilder.QuickCreate(2, 1);
                }
                else
                {
                    _nodes = (IReadOnlyList<TCoordinate>)(object)CoordinateBuilder.QuickCreate(2, 1);
                }
            }
            return new Curve<TCoordinate>(_shape, _nodes);
        }

        public CurveBuilder<TCoordinate> WithNodes(CurveGeometricalShape shape, params TCoordinate[] nodes)
        {
            _shape = shape;
            _nodes = nodes;
            return this;
        }

        /// <summary>
        /// Produces one line per node, each joining node i to node i+1, with the last one joining
        /// back to the first. For nodes A, B, C this gives [A,B], [B,C], [C,A]. One node gives
        /// [A,A], and an empty list gives no curves.
        /// </summary>
        public static IReadOnlyList<Curve<TCoordinate>> BuildLineCurvesFromNodes(IReadOnlyList<TCoordinate> nodes)
        {
            var curveNodes = new List<Curve<TCoordinate>>();
            for (var i = 0; i < nodes.Count; i++)
            {
                TCoordinate[] cs = (i + 2 > nodes.Count) ? new TCoordinate[] { nodes.Last(), nodes.First() } : nodes.Skip(i).Take(2).ToArray();
                curveNodes.Add(new Curve<TCoordinate>(CurveGeometricalShape.Line, cs));
            }
            return curveNodes;
        }
    }
}
