/*
 * Writes many objects onto one worksheet by splitting them into several tables placed side by side
 * in column blocks, so row counts beyond the sheet's row limit can still be written. Write works
 * out how many tables the objects need and how many fit within the column limit, and fails before
 * writing if they do not fit. When the sheet is empty, headers for all tables are written first.
 * Then each table's objects are written by shifting the shared column indices of the property
 * information into the table's block, writing, and shifting them back. Each table's range is
 * auto-fitted and converted to an Excel table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.Exceptions;
using GarveNor.FluentConfiguration;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Implementation.Information;
using ModelExchanger.Excel.DataAccess.Implementation.Writers.TypeWriters;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Tools.Excel;

namespace ModelExchanger.Excel.DataAccess.Implementation.Writers
{
	public sealed class ExcelWorksheetMultipleTablesWriter : ExcelBaseWorksheetWriter, IExcelWorksheetWriter
	{
		#region Fields

		private readonly IExcelConstants excelConstants;

		#endregion

		#region Constructors

		/// <summary>
		/// Initialize a new instance of <see cref="ExcelWorksheetMultipleTablesWriter"/>.
		/// </summary>
		/// <param name="worksheetInformationService">The <see cref="IExcelWorksheetInformationService"/>.</param>
		/// <param name="excelConstants">The <see cref="IExcelConstants"/>.</param>
		/// <param name="typeWriters">All available <see cref="IExcelTypeWriter"/>.</param>
		/// <param name="eventService">The <see cref="IEventService" />.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="worksheetInformationService"/>
		/// or <paramref name="excelConstants"/>
		/// or <paramref name="typeWriters"/>
		/// or <paramref name="eventService"/>
		/// is <c>null</c>.
		/// </exception>
		public ExcelWorksheetMultipleTablesWriter(IExcelWorksheetInformationService worksheetInformationService, IExcelConstants excelConstants, IEnumerable<IExcelTypeWriter> typeWriters,
			IEventService eventService) : base(worksheetInformationService, typeWriters, eventService)
		{
			this.excelConstants = Guard.IsNotNull(excelConstants, nameof(excelConstants));
		}

		#endregion

		#region properties

		public override ExcelWorksheetType SupportedWorksheetType => ExcelWorksheetType.MultipleTablesWorksheet;

		#endregion

		#region Public

		/// <inheritdoc />
		public void Write(IExcelWrapper wrapper, Type excelObjectType, IEnumerable<IExcelModuleObject> objects, SystemOfUnits units, Version sourceVersion, Version targetVersion)
		{
			Guard.IsNotNull(wrapper, nameof(wrapper));
			Guard.IsNotNull(excelObjectType, nameof(excelObjectType));
			var excelObjects = Guard.IsNotNull(objects, nameof(objects)).ToArray();

			// Get Worksheet Information
			var worksheetInformation = WorksheetInformationService.GetWorksheetInformationForExport(excelObjectType, excelObjects, units, targetVersion);

			// Calculate amount of tables needed.
			var totalTablesNeeded = (int) Math.Ceiling((double) excelObjects.Length / (excelConstants.WorksheetRowLimit - 1));

			// Calculate max amount of columns used for export.
			var columnCount = worksheetInformation.Properties.Sum(property => property.Columns.Count(column => column.CanBeWritten));

			// totalTablesNeeded is the object count divided by the rows per table (row limit minus
			// one header row), rounded up. maxTableCount is how many blocks of columnCount columns
			// plus one spacer column fit in the column limit, rounded down. For example, a row
			// limit of 1000 and 2500 objects give 999 rows per table and 3 tables, and a column
			// limit of 100 with 9 writable columns fits 10 tables.
			var maxTableCount = (int) Math.Floor((double) excelConstants.WorksheetColumnLimit / (columnCount + 1));

			// This check runs before any header or row is written, so an oversized export stops
			// without writing table data.
			if (totalTablesNeeded > maxTableCount)
			{
				throw new ModelExchangerException("The amount of data for " + wrapper.CurrentWorksheetName + " is too much to be exported without losing data.");
			}

			var metaData = new WriterMetaData(wrapper, worksheetInformation, units, sourceVersion, targetVersion);

			// Update ExcelWorksheet dimensions after headers are written.
			var excelWorksheetDimensions = GetUpdatedSheetDimensionsAfterHeaders(metaData, totalTablesNeeded, columnCount);

			// Write Objects to Table
			WriteObjects(excelObjects, excelWorksheetDimensions, metaData, totalTablesNeeded, columnCount);
		}

		#endregion

		#region Private

		/// <summary>
		/// Headers for all tableCount tables are written only on an empty sheet, and the dimension
		/// is then read again so that it includes the header rows.
		/// </summary>
		private ExcelWorksheetDimension GetUpdatedSheetDimensionsAfterHeaders(WriterMetaData metaData, int tableCount, int columnCount)
		{
			// Write Headers to Excel Worksheet.
			var worksheetDimension = metaData.ExcelWrapper.GetDimensionOfCurrentWorksheet();
			if (worksheetDimension == null || worksheetDimension.Rows == 0)
			{
				WriteHeaders(metaData, ExcelWorksheetType.MultipleTablesWorksheet, tableCount, columnCount);
				worksheetDimension = metaData.ExcelWrapper.GetDimensionOfCurrentWorksheet();
			}

			return worksheetDimension;
		}

		private void WriteObjects(IExcelModuleObject[] excelObjects, ExcelWorksheetDimension dimensions, WriterMetaData metaData, int tableCount, int columnCount)
		{
			var maxRowsPerTable = excelConstants.WorksheetRowLimit - 1; // -1 because of header.

			// For Every Table row
			/*
			 * |*table1*||           ||           |
			 * |*table2*||           ||           |
			 * |*table3*||           ||           |
			 * etc.
			 */
			for (var tableIndex = 0; tableIndex < tableCount; tableIndex++)
			{
				// Table tableIndex takes the next maxRowsPerTable objects. With 999 rows per
				// table, table 1 gets objects 999 to 1997, and the last table may be shorter.
				var objectsForTable = excelObjects
					.Skip(tableIndex * maxRowsPerTable)
					.Take(maxRowsPerTable)
					.ToArray();

				// Current Row adder.
				var rowOffset = 1;

				// Offset columns for column information
				var columnOffset = tableIndex * (columnCount + 1);

				// Each table uses the columns offset+1 to offset+columnCount, where offset =
				// tableIndex * (columnCount + 1), leaving one empty column between tables. With 9
				// columns, table 0 uses columns 1-9 and table 1 uses columns 11-19.
				var startColumn = (columnOffset + 1);
				var endColumn = (columnOffset + columnCount);

				for (var currentIndex = 0; currentIndex < objectsForTable.Length; currentIndex++)
				{
					var excelObject = objectsForTable[currentIndex];
					// rowOffset is the object's 1-based position in its table. After the loop it
					// holds the last position, which the range calls below rely on.
					rowOffset = currentIndex + 1;

					// The property information is shared by all tables, so its column indices are
					// shifted into this table's block just for the write and shifted back
					// afterwards. This keeps them at their base values for the next property,
					// object and table.
					foreach (var propertyInformation in metaData.WorksheetInformation.Properties)
					{
						// Offset column indices.
						UpdatePropertyInformationColumnIndex(propertyInformation, columnOffset);

						WriteObject(rowOffset, excelObject, propertyInformation, metaData);

						// Undo offset column indices.
						ResetPropertyInformationColumnIndex(propertyInformation, columnOffset);
					}
				}

				// Finalize Sheet.
				metaData.ExcelWrapper.AutoFitColumns(startRowIndex: 1,
				                                     startColumnIndex: startColumn,
				                                     endRowIndex: rowOffset + 1,
				                                     endColumnIndex: endColumn);

				// Both this call and AutoFitColumns span row 1, the header, down to rowOffset + 1,
				// because data rows sit below the header. For example, 999 objects end at row
				// 1000.
				metaData.ExcelWrapper.ConvertRangeToTable(startRowIndex: 1,
				                                          startColumnIndex: startColumn,
				                                          endRowIndex: rowOffset + 1,
				                                          endColumnIndex: endColumn);
			}
		}

		/// <summary>
		/// Adds the table's column offset to every column index of the property.
		/// ResetPropertyInformationColumnIndex subtracts the same amount, so the two calls must
		/// always be paired with the same offset.
		/// </summary>
		private void UpdatePropertyInformationColumnIndex(IPropertyInformation property, int startColumnIndex)
		{
			foreach (var columnInformation in property.Columns)
			{
				columnInformation.RowOrColumnIndex += startColumnIndex;
			}
		}

		private void ResetPropertyInformationColumnIndex(IPropertyInformation property, int startColumnIndex)
		{
			foreach (var columnInformation in property.Columns)
			{
				columnInformation.RowOrColumnIndex -= startColumnIndex;
			}
		}

		/// <summary>
		/// Throws ModelExchangerException for any property that would need variable columns. The
		/// side-by-side layout computes every table's width from the fixed writable column count.
		/// </summary>
		internal override void WriteArrayAsVariableColumns(int rowIndex, Array arrayValue, IPropertyInformation property, WriterMetaData metaData)
		{
			// Variable Columns are not supported for Multiple Table Worksheets.
			throw new ModelExchangerException("Variable columns are not supported for multiple table sheets.");
		}

		#endregion
	}
}
