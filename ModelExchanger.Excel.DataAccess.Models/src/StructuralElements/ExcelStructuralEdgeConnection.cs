/*
 * Describes a connection on an edge of a 2D member, with per-axis types and per-length
 * stiffnesses, a coordinate system and definition, and start and end points. It declares the
 * edge-index, one-argument constraint and coordinate-definition interfaces, combining the shapes
 * of the surface-edge and curve connections. There are no resistance values.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralEdgeConnection : ExcelObjectBase,
        IHasExcelEdgeIndex,
        IExcelHasTranslationConstraints<Pressure?>,
        IExcelHasRotationConstraints<RotationalStiffnessPerLength?>,
        IExcelHasCoordinateDefinition
    {
        public ExcelStructuralEdgeConnection()
        {
        }

        public string Type { get; set; }

        public string Member2D { get; set; }

        /// <summary>
        /// Nullable, so an absent edge number stays null rather than 0.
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

        public string CoordinateSystem { get; set; }

        public string CoordinateDefinition { get; set; }

        public string Origin { get; set; }

        /// <summary>
        /// StartPoint and EndPoint are typed object with no unit, so callers must test their
        /// runtime type.
        /// </summary>
        public object StartPoint { get; set; }

        public object EndPoint { get; set; }

        public Guid? ParentId { get; set; }
    }
}
