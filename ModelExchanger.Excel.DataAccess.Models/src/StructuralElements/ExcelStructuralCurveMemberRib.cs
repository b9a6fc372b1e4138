/*
 * Describes a rib on a 2D member with cross section, nodes, alignment, eccentricity, connection
 * type and effective widths. Unlike the other element classes, it is not sealed and relies on the
 * implicit constructor. Its Length is nullable, while the curve member's is not.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public class ExcelStructuralCurveMemberRib : ExcelObjectBase, IExcelIHasInternalNodes
    {
        public string CrossSection { get; set; }

        public string Member2D { get; set; }

        public string Nodes { get; set; }

        public string Segments { get; set; }

        public string NodeStartName { get; set; }

        public string NodeEndName { get; set; }

        public string InternalNodes { get; set; }

        public Length? Length { get; set; }

        public string GeometricalShape { get; set; }

        public string Alignment { get; set; }

        /// <summary>
        /// Non-nullable here and, unlike the curve member's, not marked obsolete.
        /// </summary>
        public Length EccentricityEz { get; set; }

        public string TypeOfConnection { get; set; }

        public string Position { get; set; }

        public string Layer { get; set; }

        public string Behaviour { get; set; }

        public string EffectiveWidth { get; set; }

        /// <summary>
        /// The four width values are typed object and carry no unit, so callers must test their
        /// runtime type before use.
        /// </summary>
        public object WidthLeftForCheck { get; set; }

        public object WidthRightForCheck { get; set; }

        public object WidthLeftForForces { get; set; }

        public object WidthRightForForces { get; set; }

        public string Color { get; set; }

        public Guid? ParentId { get; set; }
    }
}
