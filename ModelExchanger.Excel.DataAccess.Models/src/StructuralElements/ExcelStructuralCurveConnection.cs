/*
 * Describes a connection along a curve of a member or rib, with per-axis constraint types and
 * per-length stiffnesses, a coordinate system and definition, and start and end points. Its
 * stiffness types match the one-argument constraint interfaces it declares; it has no resistance
 * values.
 */
using System;
using GarveNor;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralCurveConnection : ExcelObjectBase,
        IExcelHasTranslationConstraints<Pressure?>,
        IExcelHasRotationConstraints<RotationalStiffnessPerLength?>,
        IExcelHasCoordinateDefinition
    {
        public ExcelStructuralCurveConnection()
        {
        }

        /// <summary>
        /// Member and MemberRib are separate strings; nothing here requires one or the other to be
        /// filled.
        /// </summary>
        public string Member { get; set; }

        public string MemberRib { get; set; }

        public string Type { get; set; }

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
        /// Typed object like EndPoint, so the values carry no unit and callers must test their
        /// runtime type.
        /// </summary>
        public object StartPoint { get; set; }

        public object EndPoint { get; set; }

        public Guid? ParentId { get; set; }
    }
}
