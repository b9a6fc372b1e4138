/*
 * Models a line load given as force per length along a curve. The curve is named by member, member
 * rib, 2D member with an edge index, or internal edge, and the load has start and end values,
 * eccentricities and two direction vectors. The listed interfaces expose the reference, edge,
 * coordinate-definition and two-vector members, so code written against those interfaces can work
 * with this class.
 */
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using System;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    public sealed class ExcelStructuralCurveAction
        : ExcelObjectBase, IExcelCurveStructuralReference, IHasExcelEdgeIndex, IExcelHasCoordinateDefinition, IExcelHasTwoLoadDirectionVectors<ForcePerLength>
    {
        public string Type { get; set; }

        public string ForceAction { get; set; }

        public string Distribution { get; set; }

        public string Direction { get; set; }

        public ForcePerLength? Value1 { get; set; }

        public ForcePerLength? Value2 { get; set; }

        public string Member { get; set; }

        public string MemberRib { get; set; }

        public string Member2D { get; set; }

        /// <summary>
        /// Nullable, so an unset edge index can be told apart from index zero.
        /// </summary>
        public int? Edge { get; set; }

        public string InternalEdge { get; set; }

        public string LoadCase { get; set; }

        public string CoordinateSystem { get; set; }

        public string Location { get; set; }
    
        public string CoordinateDefinition { get; set; }

        /// <summary>
        /// Both vectors start as new empty instances, so reading one on a fresh object does not
        /// return null, but a caller can still assign null.
        /// </summary>
        public ExcelLoadDirectionVector<ForcePerLength> DirectionVector { get; set; } = new ExcelLoadDirectionVector<ForcePerLength>();

        public ExcelLoadDirectionVector<ForcePerLength> DirectionVector2 { get; set; } = new ExcelLoadDirectionVector<ForcePerLength>();

        public string Origin { get; set; }

        public string Extent { get; set; }

        /// <summary>
        /// Typed as object, so the start and end points can hold any value, and readers must check
        /// the runtime type before use.
        /// </summary>
        public object StartPoint { get; set; }

        public object EndPoint { get; set; }

        public Length? EccentricityEy { get; set; }

        public Length? EccentricityEz { get; set; }

        /// <summary>
        /// Null when the action has no parent object.
        /// </summary>
        public Guid? ParentId { get; set; }

    }
}
