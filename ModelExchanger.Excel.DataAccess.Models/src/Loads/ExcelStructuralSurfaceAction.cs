/*
 * Models a surface load given as pressure on a named 2D member or region, with a load case,
 * coordinate system and an optional parent id.
 */
using System;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    public sealed class ExcelStructuralSurfaceAction
        : ExcelObjectBase
    {
        public string Direction { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// Pressure is force per area, and the value is null when not given.
        /// </summary>
        public Pressure? Value { get; set; }

        public string Member2DReference { get; set; }

        public string Member2DRegionReference { get; set; }

        public string LoadCase { get; set; }

        public string CoordinateSystem { get; set; }

        public string Location { get; set; }

        public Guid? ParentId { get; set; }
    }
}
