/*
 * Models a line load given as force per length along a free polyline set by coordinate arrays
 * instead of a named member. It carries start and end values, two direction vectors and a load
 * case name.
 */
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using System;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    public sealed class ExcelStructuralCurveActionFree
        : ExcelObjectBase, IExcelHasNodeCoordinates, IExcelHasTwoLoadDirectionVectors<ForcePerLength>
    {
        public string Type { get; set; }

        public string Distribution { get; set; }

        /// <summary>
        /// The three Validity properties are marked Obsolete but can still be set and read.
        /// </summary>
        [Obsolete("Added for Zennelia in the beginning, but no longer needed.")]
        public string Validity { get; set; }

        [Obsolete("Added for Zennelia in the beginning, but no longer needed.")]
        public Length? ValidityFrom { get; set; }

        [Obsolete("Added for Zennelia in the beginning, but no longer needed.")]
        public Length? ValidityTo { get; set; }

        public ForcePerLength? Value1 { get; set; }

        public ForcePerLength? Value2 { get; set; }

        public string LoadCase { get; set; }

        public string Segments { get; set; }

        public string CoordinateSystem { get; set; }

        public string Location { get; set; }

        /// <summary>
        /// Each coordinate array allows null entries, and nothing here makes the X, Y and Z arrays
        /// the same length.
        /// </summary>
        public Length?[] CoordinatesX { get; set; }

        public Length?[] CoordinatesY { get; set; }

        public Length?[] CoordinatesZ { get; set; }

        /// <summary>
        /// Starts as an empty vector, so a new object never yields null here unless a caller
        /// assigns it.
        /// </summary>
        public ExcelLoadDirectionVector<ForcePerLength> DirectionVector { get; set; } = new ExcelLoadDirectionVector<ForcePerLength>();

        public ExcelLoadDirectionVector<ForcePerLength> DirectionVector2 { get; set; } = new ExcelLoadDirectionVector<ForcePerLength>();

        public string Direction { get; set; }
    }
}
