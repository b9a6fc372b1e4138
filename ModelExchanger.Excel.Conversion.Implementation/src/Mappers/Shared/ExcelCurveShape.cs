using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared
{
    /// <summary>
    /// One segment of a "Segments" or "Edge shapes" cell: a curve shape and the number of nodes
    /// it takes from the node list.
    /// </summary>
    public sealed class ExcelCurveShape
    {
        /// <summary>
        /// A shape with its fixed number of nodes, e.g. 2 for a line and 3 for an arc.
        /// </summary>
        public ExcelCurveShape(CurveGeometricalShape shape)
#pragma warning disable CS0612 // GetNumberOfNodes is marked obsolete but is the model's node count per shape
            : this(shape, shape.GetNumberOfNodes())
#pragma warning restore CS0612
        {
        }

        /// <summary>
        /// A curve known by its node count only, kept as a polyline through that many nodes.
        /// </summary>
        public ExcelCurveShape(int numberOfNodes)
            : this(CurveGeometricalShape.Polyline, numberOfNodes)
        {
        }

        /// <summary>
        /// A shape with a node count given in the cell, e.g. "Spline-5".
        /// </summary>
        public ExcelCurveShape(CurveGeometricalShape shape, int numberOfNodes)
        {
            Shape = shape;
            NumberOfNodes = numberOfNodes;
        }

        public CurveGeometricalShape? Shape { get; }

        public int NumberOfNodes { get; }
    }
}
