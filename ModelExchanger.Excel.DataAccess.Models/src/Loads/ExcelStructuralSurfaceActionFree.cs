/*
 * Models a surface load over a free polygon given by coordinate arrays and edge shapes. Its load
 * value is a separate definition object held in Q.
 */
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using System;

namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    public sealed class ExcelStructuralSurfaceActionFree 
        : ExcelObjectBase, IExcelHasNodeCoordinates
    {
        public string Direction { get; set; }

        public string Type { get; set; }

        public string Distribution { get; set; }

        /// <summary>
        /// Q is null until assigned, because no default instance is created here.
        /// </summary>
        public ExcelStructuralSurfaceActionFreeLoadDefinition Q { get; set; }

        public string LoadCase { get; set; }

        /// <summary>
        /// The arrays have nullable elements, and this class does not check that they match in
        /// length.
        /// </summary>
        public UnitsNet.Length?[] CoordinatesX { get; set; }

        public UnitsNet.Length?[] CoordinatesY { get; set; }

        public UnitsNet.Length?[] CoordinatesZ { get; set; }

        public string EdgeShapes { get; set; }

        public string CoordinateSystem { get; set; }

        public string Location { get; set; }
    }
}
