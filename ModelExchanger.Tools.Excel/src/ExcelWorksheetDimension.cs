using System;

namespace ModelExchanger.Tools.Excel
{
    /// <summary>
    ///     Represents the dimension (rows & columns) of a worksheet 
    /// </summary>
    public sealed class ExcelWorksheetDimension
    {
        /// <summary>
        ///     The first row's index
        /// </summary>
        public int StartRow { get; set; }

        /// <summary>
        ///     The last row's index
        /// </summary>
        public int EndRow { get; set; }

        /// <summary>
        ///     The first col's index
        /// </summary>
        public int StartColumn { get; set; }

        /// <summary>
        ///     The last col's index
        /// </summary>
        public int EndColumn { get; set; }

        /// <summary>
        ///     The amount of rows
        /// </summary>
        public int Rows => StartRow == 0 && EndRow == 0
                    ? 0
                    : Math.Abs(EndRow - StartRow) + 1;

        /// <summary>
        ///     The amount of cols
        /// </summary>
        public int Columns => StartColumn == 0 && EndColumn == 0
                    ? 0
                    : Math.Abs(EndColumn - StartColumn) + 1;
    }
}
