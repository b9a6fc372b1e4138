/*
 * Holds a worksheet's used range as start and end row and column numbers, and derives the row and
 * column counts from them; when both ends are zero the count is zero.
 */
using System;

namespace GarveNor.Excel
{
    public class Dimension
    {
        public int StartRow { get; set; }
        public int EndRow { get; set; }
        public int StartColumn { get; set; }
        public int EndColumn { get; set; }

        public int Rows
        {
            get
            {
                if (StartRow == 0 && EndRow == 0)
                {
                    return 0;
                }
                // For rows 3 to 7 this gives 5; Abs keeps the count positive if the ends are
                // swapped.
                return Math.Abs(EndRow - StartRow) + 1;
            }
        }
        public int Columns
        {
            get
            {
                if (StartColumn == 0 && EndColumn == 0)
                {
                    return 0;
                }
                return Math.Abs(EndColumn - StartColumn) + 1;
            }
        }
    }
}
