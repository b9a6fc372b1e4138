/*
 * Models a point force at free X, Y, Z coordinates instead of a referenced node or member. It has
 * one direction vector, which starts as an empty instance.
 */
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using System;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    public sealed class ExcelStructuralPointActionFree
        : ExcelObjectBase, IExcelHasLoadDirectionVector<Force>
    {
        public string Type { get; set; }

        public string Direction { get; set; }

        /// <summary>
        /// The Validity properties are marked Obsolete and are still settable.
        /// </summary>
        [Obsolete("Added for Zennelia in the beginning, but no longer needed.")]
        public string Validity { get; set; }

        [Obsolete("Added for Zennelia in the beginning, but no longer needed.")]
        public Length? ValidityFrom { get; set; }

        [Obsolete("Added for Zennelia in the beginning, but no longer needed.")]
        public Length? ValidityTo { get; set; }

        public Force? Value { get; set; }

        public string LoadCase { get; set; }

        /// <summary>
        /// Each coordinate is nullable, so a missing coordinate stays null instead of becoming
        /// zero.
        /// </summary>
        public Length? X { get; set; }

        public Length? Y { get; set; }

        public Length? Z { get; set; }

        public string CoordinateSystem { get; set; }

        public ExcelLoadDirectionVector<Force> DirectionVector { get; set; } = new ExcelLoadDirectionVector<Force>();
    }
}
