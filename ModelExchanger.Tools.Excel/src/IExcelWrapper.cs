using System;
using System.Collections.Generic;
using System.IO;

namespace ModelExchanger.Tools.Excel
{
    /// <summary>
    ///     Provides access to an excel document
    /// </summary>
    public interface IExcelWrapper : IDisposable
    {
        /// <summary>
        ///     Gets the name of current worksheet
        /// </summary>
        string CurrentWorksheetName { get; }

        /// <summary>
        ///     Creates a new <see cref="IExcelWrapper"/> and it's first worksheet
        /// </summary>
        /// <param name="firstWorksheetName">the name to give to the first worksheet</param>
        void CreateNew(string firstWorksheetName);

        /// <summary>
        ///     Creates a new worksheet with the given name.
        ///     If a worksheet with that name already exists, no new worksheet will be created
        /// </summary>
        /// <param name="worksheetName">the name of the worksheet to create</param>
        void CreateWorksheet(string worksheetName);

        /// <summary>
        ///     Gets the dimension of the current worksheet (row and col amounts)
        /// </summary>
        /// <returns>the dimensions</returns>
        ExcelWorksheetDimension GetDimensionOfCurrentWorksheet();

        /// <summary>
        ///     Gets the string value of the requested cell. Note that not numbers or boolean values will be returned as string
        /// </summary>
        /// <param name="row">the 1-based row index</param>
        /// <param name="column">the 1-based col index</param>
        /// <returns>The <see cref="string"/> representation of the cell's value</returns>
        string GetFormattedStringValue(int row, int column);

        /// <summary>
        ///     Gets the string value of the requested cell. Note that not numbers or boolean values will be returned as string
        /// </summary>
        /// <param name="row">the 1-based row index</param>
        /// <param name="column">the 1-based col index</param>
        /// <returns>The <see cref="string"/> value of the cell</returns>
        string GetStringValue(int row, int column);

        /// <summary>
        ///     Gets the string value of the desired excel address. Note that not numbers or boolean values will be returned as string
        /// </summary>
        /// <param name="address">An excel address to retrieve the string value from</param>
        /// <returns>The <see cref="string"/> value of the cell</returns>
        string GetStringValue(string address);

        /// <summary>
        ///     Gets the value of the desired cell
        /// </summary>
        /// <typeparam name="TValue">The type of objcet this cell represents</typeparam>
        /// <param name="row">the 1-based row index</param>
        /// <param name="column">the 1-based col index</param>
        /// <returns>The cell's typed value</returns>
        TValue GetValue<TValue>(int row, int column);

        /// <summary>
        ///     Gets the value of the desired cell
        /// </summary>
        /// <typeparam name="TValue">The type of objcet this cell represents</typeparam>
        /// <param name="address">An excel address to retrieve the string value from</param>
        /// <returns>The cell's typed value</returns>
        TValue GetValue<TValue>(string address);

        /// <summary>
        ///     Opens an <see cref="IExcelWrapper"/> specific container for the given .xlsx <see cref="Stream"/>
        /// </summary>
        /// <param name="excelStream">An excel stream of a .xlsx file</param>
        void Open(Stream excelStream);

        /// <summary>
        ///     Saves the opened <see cref="IExcelWrapper"/> and returns the excel's <see cref="Stream"/>
        /// </summary>
        /// <returns>An <see cref="Stream"/> containing the updated excel document</returns>
        Stream Save();

        /// <summary>
        ///     Saves the opened <see cref="IExcelWrapper"/> to a target <see cref="Stream"/>
        /// </summary>
        void SaveAs(Stream target);

        /// <summary>
        ///     Sets the named Excel worksheet as the active worksheet
        /// </summary>
        /// <param name="worksheetName">the name of the worksheet</param>
        /// <returns><code>true</code> if the worksheet could be found and activated, otherwise <code>false</code></returns>
        bool SetCurrentWorksheet(string worksheetName);

        /// <summary>
        ///     Sets the desired value to the desired cell in the current worksheet
        /// </summary>
        /// <typeparam name="TValue">The type of this value</typeparam>
        /// <param name="row">the 1-based row index</param>
        /// <param name="column">the 1-based col index</param>
        /// <param name="value">the value to set</param>
        void SetValue<TValue>(int row, int column, TValue value, string format = null);

        /// <summary>
        ///     Sets the desired value to the desired cell in the current worksheet
        /// </summary>
        /// <typeparam name="TValue">The type of this value</typeparam>
        /// <param name="address">the address to the excel cell to target</param>
        /// <param name="value">the value to set</param>
        void SetValue<TValue>(string address, TValue value, string format = null);

        /// <summary>
        ///     Get's all worksheet names
        /// </summary>
        /// <returns>all worksheet names</returns>
        IReadOnlyList<string> GetWorksheetNames();

        /// <summary>
        ///     Runs a auto fit for all columns, fit to contents
        /// </summary>
        void AutoFitColumns();

        /// <summary>
        ///     Runs a auto fit for all columns in the given excel range, fit to contents
        /// </summary>
        /// <param name="startRowIndex">the 1-based start row index</param>
        /// <param name="endRowIndex">the 1-based end row index</param>
        /// <param name="startColumnIndex">the 1-based start column index</param>
        /// <param name="endColumnIndex">the 1-based end column index</param>
        void AutoFitColumns(int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex);

        /// <summary>
        ///     Converts the current worksheet to a table with
        ///     styling etc applied.
        /// </summary>
        void ConvertCurrentSheetToTable();

        /// <summary>
        ///     Converts the given range of the current worksheet to a table with
        ///     styling etc applied.
        /// </summary>
        void ConvertRangeToTable(int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex);

        /// <summary>
        ///     Merges the given cells. May fail if any desired cell to merge is already merged
        /// </summary>
        void MergeCells(string addressToMerge);
    }
}
