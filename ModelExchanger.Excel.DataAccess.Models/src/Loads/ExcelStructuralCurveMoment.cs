/*
 * Models a line moment given as torque per length along a curve named by member, rib, 2D member
 * edge or internal edge. It has the same reference, position and eccentricity fields as the curve
 * action, but it has no direction vectors.
 */
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using System;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    public sealed class ExcelStructuralCurveMoment 
        : ExcelObjectBase, IExcelCurveStructuralReference, IHasExcelEdgeIndex, IExcelHasCoordinateDefinition
    {
        public string Type { get; set; }

        public string ForceAction { get; set; }

        public string Distribution { get; set; }

        public string Direction { get; set; }

        /// <summary>
        /// The start and end values are torque per length, not force per length.
        /// </summary>
        public TorquePerLength? Value1 { get; set; }

        public TorquePerLength? Value2 { get; set; }

        public string Member { get; set; }

        public string MemberRib { get; set; }

        public string Member2D { get; set; }

        public int? Edge { get; set; }

        public string InternalEdge { get; set; }

        public string LoadCase { get; set; }
        
        public string CoordinateSystem { get; set; }

        public string Location { get; set; }
     
        public string CoordinateDefinition { get; set; }
      
        public string Origin { get; set; }

        public string Extent { get; set; }

        /// <summary>
        /// Typed as object, so the runtime type of a start or end point must be checked before it
        /// is used.
        /// </summary>
        public object StartPoint { get; set; }

        public object EndPoint { get; set; }

        public Length? EccentricityEy { get; set; }

        public Length? EccentricityEz { get; set; }

        public Guid? ParentId { get; set; }

    }
}
