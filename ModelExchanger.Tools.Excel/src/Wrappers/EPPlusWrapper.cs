/*
 * Wraps an EPPlus ExcelPackage bound to a caller-supplied stream behind IExcelWrapper. Open or
 * CreateNew sets up the package and stream, and Save requires them. SetCurrentWorksheet or
 * CreateWorksheet chooses the current worksheet, which every cell, merge, autofit and table method
 * then reads or writes. Sheet lookups go through a name-keyed cache that is built lazily and
 * cleared whenever sheets are added or a new package is opened. Save writes the document back into
 * the original stream, while SaveAs writes it to a separate target.
 */
using ModelExchanger.Tools.Excel;
using OfficeOpenXml;
using OfficeOpenXml.Table;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;

namespace ModelExchanger.Tools.Excel.Wrappers
{
    /// <summary>
    ///     Implements the <see cref="IExcelWrapper"/> in C# with EPPlus
    /// </summary>
    public sealed class EPPlusWrapper : IExcelWrapper
    {
        /// <summary>
        /// Created by Open; Dispose disposes it and sets it to null.
        /// </summary>
        private ExcelPackage package;
        /// <summary>
        /// The stream given to Open, or the MemoryStream from CreateNew; Save writes into it and
        /// returns it.
        /// </summary>
        private Stream stream;
        /// <summary>
        /// The current sheet, set by SetCurrentWorksheet (null when the name is not found) or by
        /// CreateWorksheet.
        /// </summary>
        private ExcelWorksheet worksheet;
        /// <summary>
        /// Sheets keyed by name, filled from the package on the first GetWorksheet call; set to
        /// null whenever it may no longer match the workbook.
        /// </summary>
        private Dictionary<string, ExcelWorksheet> worksheetDictionary;
        private bool disposedValue = false;

        /// <inheritdoc />
        public void Open(Stream excelStream)
        {
            stream = excelStream ?? throw new ArgumentNullException(nameof(excelStream));
            package = new ExcelPackage(stream);
            // Clearing the cache makes the next lookup read the new package's sheets instead of
            // those of any earlier package.
            worksheetDictionary = null;
        }

        /// <inheritdoc />
        public Stream Save()
        {
            if (package == null || stream == null)
                throw new InvalidOperationException("Impossible to save. Did you forget to call Open(Stream)?");

            // For a stream that already held content, the stream is emptied with SetLength(0)
            // before the package's stream is copied in from position 0. A shorter result therefore
            // leaves no trailing bytes of the old document.
            if (stream.Length != 0)
            {
                package.Save();
                stream.SetLength(0);
                package.Stream.Position = 0;
                package.Stream.CopyTo(stream);
            }
            else
                package.Save();

            // Position is not reset here, so a caller reading the result may need to rewind it.
            return stream;
        }

        /// <inheritdoc />
        public void SaveAs(Stream target)
        {
            if (target == null || !target.CanWrite)
                throw new InvalidOperationException("The target stream needs to be valid and write-able");

            if (package == null || stream == null)
                throw new InvalidOperationException("Impossible to save. Did you forget to call Open(Stream)?");

            package.SaveAs(target);
        }

        /// <inheritdoc />
        public void CreateNew(string firstWorksheetName)
        {
            // Whitespace-only names are rejected with ArgumentNullException, the same as null.
            if (string.IsNullOrWhiteSpace(firstWorksheetName))
                throw new ArgumentNullException(nameof(firstWorksheetName));

            // A fresh empty MemoryStream means a later Save takes its empty-stream branch.
            Open(new MemoryStream());
            // CreateWorksheet also makes the new sheet current.
            CreateWorksheet(firstWorksheetName);
        }

        /// <inheritdoc />
        public bool SetCurrentWorksheet(string worksheetName)
        {
            if (string.IsNullOrWhiteSpace(worksheetName))
                throw new ArgumentNullException(nameof(worksheetName));

            // An unknown name leaves the wrapper with no current sheet, rather than keeping the
            // previous one.
            worksheet = GetWorksheet(worksheetName);

            return worksheet != null;
        }

        internal ExcelWorksheet GetWorksheet(string worksheetName)
        {
            // An empty cache is rebuilt as well, so a workbook without sheets is re-read on each
            // lookup. ToDictionary with the default comparer makes lookups case-sensitive.
            if (worksheetDictionary == null || !worksheetDictionary.Any())
            {
                worksheetDictionary = package.Workbook
                    .Worksheets
                    .ToDictionary(worksheet => worksheet.Name);
            }

            if (!worksheetDictionary.TryGetValue(worksheetName, out ExcelWorksheet value))
                return default;

            return value;
        }

        /// <inheritdoc />
        public void CreateWorksheet(string worksheetName)
        {
            if (string.IsNullOrWhiteSpace(worksheetName))
                throw new ArgumentNullException(nameof(worksheetName));

            // An existing sheet of that name is reused and made current; otherwise one is added.
            // The cache is then cleared so the next lookup sees the added sheet.
            worksheet = GetWorksheet(worksheetName) ?? package.Workbook.Worksheets.Add(worksheetName);
            worksheetDictionary = null;
        }

        /// <inheritdoc />
        public string CurrentWorksheetName => worksheet?.Name;

        /// <inheritdoc />
        public ExcelWorksheetDimension GetDimensionOfCurrentWorksheet()
        {
            // Dimension is null for a sheet with no cells, so every field falls back to 0, which
            // ExcelWorksheetDimension reports as 0 rows and 0 columns.
            var dimensions = worksheet.Dimension;
            var newDimension = new ExcelWorksheetDimension
            {
                EndColumn = dimensions?.End?.Column ?? 0,
                EndRow = dimensions?.End?.Row ?? 0,
                StartColumn = dimensions?.Start?.Column ?? 0,
                StartRow = dimensions?.Start?.Row ?? 0
            };

            return newDimension;
        }

        /// <inheritdoc />
        public IReadOnlyList<string> GetWorksheetNames()
        {
            return package.Workbook.Worksheets
                .Select(worksheet => worksheet.Name)
                .ToArray();
        }

        /// <inheritdoc />
        public string GetFormattedStringValue(int row, int column)
        {
            GuardIndex(row, nameof(row));
            GuardIndex(column, nameof(column));
            // Text is the displayed text after number formatting, e.g. 3.5 with format "0.00"
            // reads as "3.50".
            return worksheet.Cells[row, column]
                .Text?.Trim();
        }

        /// <inheritdoc />
        public string GetStringValue(int row, int column) => GetCellValue<string>(row, column)?.Trim();

        /// <inheritdoc />
        public string GetStringValue(string address)
        {
            var singleCellAddress = GuardSingleCellAddress(address, nameof(address));

            // Unlike the row/column overload, this result is not trimmed.
            return GetCellValue<string>(singleCellAddress.Start.Row, singleCellAddress.Start.Column);
        }

        /// <inheritdoc />
        public TValue GetValue<TValue>(int row, int column) => GetCellValue<TValue>(row, column);

        /// <inheritdoc />
        public TValue GetValue<TValue>(string address)
        {
            var singleCellAddress = GuardSingleCellAddress(address, nameof(address));

            return GetCellValue<TValue>(singleCellAddress.Start.Row, singleCellAddress.Start.Column);
        }

        private T GetCellValue<T>(int row, int column)
        {
            GuardIndex(row, nameof(row));
            GuardIndex(column, nameof(column));

            // An id of 0 is treated as not merged; otherwise id minus one indexes MergedCells.
            var mergedCellId = worksheet.GetMergeCellId(row, column) - 1;
            if (mergedCellId > -1)
            {
                var rangeAddress = worksheet.MergedCells[mergedCellId];
                var range = worksheet.Cells[rangeAddress];
                // Value of a multi-cell range is indexed [row offset, column offset] from the
                // range start. Example: for a merge B2:C3 whose only value is in C2, reading B3
                // finds r=0, c=1 and reads row 2, column 3.
                var multiDimensionalValueArray = range.Value as object[,];

                // A merged range keeps its value in one cell only, usually the top-left, so the
                // first non-null cell in row-major order is returned for any cell of the merge,
                // converted by worksheet.GetValue<T> as for unmerged cells.
                for (int r = 0; r < multiDimensionalValueArray.GetLength(0); r++)
                {
                    for (int c = 0; c < multiDimensionalValueArray.GetLength(1); c++)
                    {
                        if (multiDimensionalValueArray[r, c] != null)
                            return worksheet.GetValue<T>(range.Start.Row + r, range.Start.Column + c);
                    }
                }
                // If every cell of the merge is empty, the requested cell itself is read.
                return worksheet.GetValue<T>(row, column);
            }

            return worksheet.GetValue<T>(row, column);
        }

        /// <inheritdoc />
        public void SetValue<TValue>(int row, int column, TValue value, string format = null)
        {
            GuardIndex(row, nameof(row));
            GuardIndex(column, nameof(column));

            // With a format, the number format is set on the cell and the value assigned directly;
            // without one, worksheet.SetValue stores only the value and leaves the cell's style as
            // it was.
            if (!string.IsNullOrWhiteSpace(format))
            {
                var range = worksheet.Cells[row, column];
                range.Style.Numberformat.Format = format;
                range.Value = value;
                return;
            }
            worksheet.SetValue(row, column, value);
        }

        /// <inheritdoc />
        public void SetValue<TValue>(string address, TValue value, string format = null)
        {
            var singleCellAddress = GuardSingleCellAddress(address, nameof(address));
            // Delegating applies the same 1-based index guards as the row/column overload.
            SetValue(singleCellAddress.Start.Row, singleCellAddress.Start.Column, value, format);
        }

        /// <inheritdoc />
        public void MergeCells(string addressToMerge)
        {
            if (string.IsNullOrWhiteSpace(addressToMerge))
                throw new ArgumentNullException(nameof(addressToMerge));
            // Only a colon is checked for; the range itself is validated by EPPlus.
            if (!addressToMerge.Contains(":"))
                throw new ArgumentException($"Attempting to merge a non-range address ({addressToMerge}) is impossible");

            worksheet.Cells[addressToMerge].Merge = true;
        }

        internal bool IsMerged(string address)
        {
            return worksheet.Cells[address].Merge;
        }

        /// <inheritdoc />
        public void AutoFitColumns()
        {
            // The range always starts at A1 and ends at the used range's last row and column.
            AutoFitColumns(1, 1, worksheet.Dimension.End.Row, worksheet.Dimension.End.Column);
        }

        /// <inheritdoc />
        public void AutoFitColumns(int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex)
        {
            var range = worksheet.Cells[startRowIndex, startColumnIndex, endRowIndex, endColumnIndex];
            try
            {
                // Autofit can fail on platforms without the graphics support it needs. Those two
                // exception types are logged through Trace and column widths stay unchanged; any
                // other exception propagates.
                range.AutoFitColumns();
            }
            catch (Exception exception) when (exception is PlatformNotSupportedException || exception is TypeInitializationException)
            {
                Trace.WriteLine($"AutoFitColumns not applied to sheet, because not supported on this platform: {exception}");
            }
        }

        /// <inheritdoc />
        public void ConvertCurrentSheetToTable()
        {
            ConvertRangeToTable(1, 1, worksheet.Dimension.End.Row, worksheet.Dimension.End.Column);
        }

        /// <inheritdoc />
        public void ConvertRangeToTable(int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex)
        {
            var range = worksheet.Cells[startRowIndex, startColumnIndex, endRowIndex, endColumnIndex];
            // Table names derive from the sheet name and are numbered by how many tables already
            // start with it. Example: sheet "Data" holding tblData gives count 1 and the name
            // "tblData2"; with tblData and tblData2 present it becomes "tblData3".
            var tableName = $"tbl{worksheet.Name}";
            var matchingTablesCount = worksheet.Tables.Count(table => table.Name.StartsWith(tableName));
            if (matchingTablesCount > 0)
                tableName = $"{tableName}{matchingTablesCount + 1}";

            CreateTable(range, tableName);
        }

        private void CreateTable(ExcelRange range, string tableName)
        {
            // The table's header, filter and row-stripe flags are all turned on below.
            var table = worksheet.Tables.Add(range, tableName);
            table.TableStyle = TableStyles.Medium2;
            table.ShowRowStripes = true;
            table.ShowHeader = true;
            table.ShowFilter = true;
        }

        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (package != null)
                    {
                        package.Dispose();
                        package = null;
                    }
                }

                // Set after the first call, so later Dispose calls do nothing. The stream passed
                // to Open is not disposed here.
                disposedValue = true;
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
        }


        private ExcelAddress GuardSingleCellAddress(string address, string paramName)
        {
            if (string.IsNullOrWhiteSpace(address))
                throw new ArgumentNullException(nameof(address), paramName);
            // Only single cells are accepted, because callers read just the address's Start.
            if (address.Contains(':'))
                throw new ArgumentException($"Addresses containing ':' ({address}) are not supported", paramName);

            return new ExcelAddress(address);
        }

        private void GuardIndex(int index, string paramName)
        {
            // Indexes are 1-based, so 0 and negative values throw before EPPlus is reached.
            if (index <= 0)
                throw new ArgumentException($"Row or column indexes are 1-based. '{index}' is not a valid index", paramName);

        }
    }
}
