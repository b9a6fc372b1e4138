/*
 * Describes a connection on an edge of a 2D member. It has per-axis types and per-length
 * stiffnesses (Pressure for translation, RotationalStiffnessPerLength for rotation), plus a
 * coordinate definition with start and end points. It implements the edge-index and
 * coordinate-definition interfaces but not the constraint interfaces.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelRelConnectsSurfaceEdge : ExcelObjectBase, IHasExcelEdgeIndex, IExcelHasCoordinateDefinition
    {
        public ExcelRelConnectsSurfaceEdge()
        {
        }

        public string Member2D { get; set; }

        /// <summary>
        /// Nullable, so a missing edge number stays null instead of becoming 0.
        /// </summary>
        public int? Edge { get; set; }

        public string TranslationXType { get; set; }

        public string TranslationYType { get; set; }

        public string TranslationZType { get; set; }

        public string RotationXType { get; set; }

        public string RotationYType { get; set; }

        public string RotationZType { get; set; }

        public Pressure? TranslationXStiffness { get; set; }

        public Pressure? TranslationYStiffness { get; set; }

        public Pressure? TranslationZStiffness { get; set; }

        public RotationalStiffnessPerLength? RotationXStiffness { get; set; }

        public RotationalStiffnessPerLength? RotationYStiffness { get; set; }

        public RotationalStiffnessPerLength? RotationZStiffness { get; set; }

        public string CoordinateDefinition { get; set; }

        public string Origin { get; set; }

        /// <summary>
        /// StartPoint and EndPoint are typed object and carry no unit, so callers must test their
        /// runtime type before use.
        /// </summary>
        public object StartPoint { get; set; }

        public object EndPoint { get; set; }

        public Guid? ParentId { get; set; }
    }
}
