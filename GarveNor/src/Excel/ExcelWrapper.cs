/*
 * Wraps an EPPlus ExcelPackage over a stream and keeps one current worksheet that the read, write,
 * autofit and table methods act on. Open or CreateNew must run first. SetCurrentWorksheet or
 * CreateWorksheet then picks the sheet, which the cell methods use directly. Sheet lookups go
 * through a name-keyed cache that is rebuilt lazily and cleared when a package is opened or a
 * sheet is added. Save writes the package back into the stream it was opened on and returns that
 * same stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using OfficeOpenXml;
using GarveNor.CodeContracts;
using OfficeOpenXml.Table;

namespace GarveNor.Excel
{
    public class ExcelWrapper : IExcelWrapper
    {
        private ExcelPackage package;
        private Stream stream;

        private ExcelWorksheet worksheet;
        /// <summary>
        /// A null value means the cache must be rebuilt from the workbook on the next lookup.
        /// </summary>
        private Dictionary<string, ExcelWorksheet> worksheetDictionary = null;

        private bool disposedValue = false; 

        public void Open(Stream excelStream)
        {
            Guard.IsNotNull(excelStream, nameof(excelStream));

            // Dropping the cache makes later lookups reflect the newly opened package rather than
            // the previous one.
            this.worksheetDictionary = null;
            this.package = new ExcelPackage(excelStream);
            this.stream = excelStream;
        }

        public void CreateNew(string firstWorksheetName)
        {
            Guard.IsNotNullOrWhiteSpace(firstWorksheetName, nameof(firstWorksheetName));

            // The new workbook is backed by an in-memory stream, which is the stream Save later
            // returns.
            this.Open(new MemoryStream());
            this.CreateWorksheet(firstWorksheetName);
        }

        public bool SetCurrentWorksheet(string worksheetName)
        {
            Guard.IsNotNullOrWhiteSpace(worksheetName, nameof(worksheetName));

            // An unknown name sets the current sheet to null, so a false result also leaves no
            // current sheet.
            this.worksheet = this.GetWorksheet(worksheetName);
            return this.worksheet != null;
        }

        internal ExcelWorksheet GetWorksheet(string worksheetName)
        {
            // The cache is also rebuilt when it is empty, so a workbook with no sheets is
            // rescanned on every lookup; keys use the default case-sensitive string comparison.
            if (this.worksheetDictionary == null || !this.worksheetDictionary.Any())
            {
                this.worksheetDictionary = this.package.Workbook.Worksheets.ToDictionary(x => x.Name);
            }

            if (!this.worksheetDictionary.TryGetValue(worksheetName, out var worksheet))
            {
                return null;
            }

            return worksheet;
        }

        public void CreateWorksheet(string worksheetName)
        {
            // An existing sheet with that name is reused instead of being added again. The cache
            // is cleared afterwards so the new sheet is found on the next lookup.
            this.worksheet = this.GetWorksheet(worksheetName) ?? this.package.Workbook.Worksheets.Add(worksheetName);
            this.worksheetDictionary = null;
        }

        public string CurrentWorksheetName
        {
            get { return this.worksheet?.Name; }
        }

        public Dimension GetDimensionOfCurrentWorksheet()
        {
            // EPPlus gives a null Dimension for an empty sheet; the null-conditionals then yield
            // all zeros, which Dimension reports as 0 rows and 0 columns.
            var address = this.worksheet.Dimension;
            var dimension = new Dimension
            {
                EndColumn = address?.End?.Column ?? 0,
                EndRow = address?.End?.Row ?? 0,
                StartColumn = address?.Start?.Column ?? 0,
                StartRow = address?.Start?.Row ?? 0
            };
            return dimension;
        }

        public string GetFormattedStringValue(int row, int column)
        {
            // Text is the displayed, number-formatted value, unlike GetStringValue, which converts
            // the raw cell value.
            return this.worksheet.Cells[row, column].Text?.Trim();
        }

        public string GetStringValue(int row, int column)
        {
            return this.GetValue<string>(row, column)?.Trim();
        }

        public TValue GetValue<TValue>(int row, int column)
        {
            return this.worksheet.GetValue<TValue>(row, column);
        }

        public object GetValue(int row, int column)
        {
            return this.worksheet.GetValue(row, column);
        }

        public Stream Save()
        {
            // Both fields are set only by Open, so Save fails until a workbook has been opened or
            // created.
            Guard.IsNotNull(this.package, nameof(this.package));
            Guard.IsNotNull(this.stream, nameof(this.stream));

            this.package.Save();
            return this.stream;
        }

        public void SetValue<TValue>(int row, int column, TValue value, string format = null)
        {
            // With a format, the number format is set on the cell before the value is written;
            // without one, the value is written and the style is left untouched.
            if (!string.IsNullOrWhiteSpace(format))
            {
                var range = this.worksheet.Cells[row, column];
                range.Style.Numberformat.Format = format;
                range.Value = value;
                return;
            }

            this.worksheet.SetValue(row, column, value);
        }

        public IReadOnlyList<string> GetWorksheetNames()
        {
            return this.package.Workbook.Worksheets.Select(x => x.Name).ToArray();
        }

        public void AutoFitColumns()
        {
            // Fits the used range wherever it starts; an empty sheet has no Dimension and is left
            // as it is.
            var dimension = this.worksheet.Dimension;
            if (dimension == null)
            {
                return;
            }

            this.AutoFitColumns(dimension.Start.Row, dimension.Start.Column, dimension.End.Row, dimension.End.Column);
        }

        public void AutoFitColumns(int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex)
        {
            var cells = this.worksheet.Cells[startRowIndex, startColumnIndex, endRowIndex, endColumnIndex];

            // Autofit needs platform font support. Where it throws PlatformNotSupportedException,
            // the column widths stay unchanged and only a trace line is written.
            try
            {
				cells.AutoFitColumns();
			}
			catch(System.PlatformNotSupportedException ex)
			{
                System.Diagnostics.Trace.WriteLine($"AutoFitColumns not applied to sheet, because not supported on this platform: {ex}");
            }
		}

        public void ConvertCurrentSheetToTable()
        {
            var dimension = this.worksheet.Dimension;
            if (dimension == null)
            {
                return;
            }

            this.ConvertRangeToTable(dimension.Start.Row, dimension.Start.Column, dimension.End.Row, dimension.End.Column);
        }

        public void ConvertRangeToTable(int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex)
        {
            var cells = this.worksheet.Cells[startRowIndex, startColumnIndex, endRowIndex, endColumnIndex];

            var tableName = "tbl" + this.worksheet.Name;

            // Counts tables whose names start with the base name. For example, with "tblData"
            // already present the next table gets "tblData2", then "tblData3".
            var tableCounter = this.worksheet.Tables.Count(x => x.Name.StartsWith(tableName));
            if (tableCounter > 0)
            {
                tableName = string.Format("{0}{1}", tableName, tableCounter + 1);
            }

            var table = this.worksheet.Tables.Add(cells, tableName);

            // Each new table gets the Medium2 style, row stripes, a header row and filter buttons.
            table.TableStyle = TableStyles.Medium2;
            table.ShowRowStripes = true;
            table.ShowHeader = true;
            table.ShowFilter = true;
        }

        // IDisposable implementation

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                // Only the package is disposed here; the stream passed to Open is not disposed by
                // this method.
                if (disposing && this.package != null)
                {
                    this.package.Dispose();
                    this.package = null;
                }

                // Setting the flag makes later Dispose calls do nothing.
                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
