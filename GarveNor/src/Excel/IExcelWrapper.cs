/*
 * Declares spreadsheet operations that act on one current worksheet: opening or creating a
 * workbook, choosing or adding sheets, reading and writing cells, autofitting columns, turning
 * ranges into tables and saving to a stream. Because it extends IDisposable, callers dispose an
 * implementation to release its workbook.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GarveNor.Excel
{
    public interface IExcelWrapper : IDisposable
    {
        string CurrentWorksheetName { get; }
        void CreateNew(string firstWorksheetName);
        void CreateWorksheet(string worksheetName);
        Dimension GetDimensionOfCurrentWorksheet();
        string GetStringValue(int row, int column);
        TValue GetValue<TValue>(int row, int column);
        object GetValue(int row, int column);
        void Open(Stream excelStream);
        Stream Save();
        bool SetCurrentWorksheet(string worksheetName);
        void SetValue<TValue>(int row, int column, TValue value, string format = null);
		IReadOnlyList<string> GetWorksheetNames();
        void AutoFitColumns();
        void AutoFitColumns(int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex);
        void ConvertCurrentSheetToTable();
        void ConvertRangeToTable(int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex);
    }
}
