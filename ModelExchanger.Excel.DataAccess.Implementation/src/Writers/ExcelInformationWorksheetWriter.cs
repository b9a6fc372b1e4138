/*
 * Writes a single object onto an information worksheet. The worksheet information is built for
 * export, headers are written only when the current sheet is empty, and every property is written
 * at row index 1 before the columns are auto-fitted. Any property that would need variable columns
 * makes the write fail with an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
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
	public sealed class ExcelInformationWorksheetWriter : ExcelBaseWorksheetWriter, IExcelWorksheetWriter
	{
		#region Constructors

		public ExcelInformationWorksheetWriter(IExcelWorksheetInformationService worksheetInformationService, IEnumerable<IExcelTypeWriter> typewriters, IEventService eventService) : base(
			worksheetInformationService, typewriters, eventService)
		{
		}

		#endregion

		#region Public

		public override ExcelWorksheetType SupportedWorksheetType => ExcelWorksheetType.InformationWorksheet;

		public void Write(IExcelWrapper wrapper, Type excelObjectType, IEnumerable<IExcelModuleObject> objects, SystemOfUnits units, Version sourceVersion, Version targetVersion)
		{
			Guard.IsNotNull(wrapper, nameof(wrapper));
			Guard.IsNotNull(excelObjectType, nameof(excelObjectType));
			Guard.IsNotNull(objects, nameof(objects));
			// Exactly one object is required, because this sheet holds the properties of one
			// object rather than a table of rows.
			Guard.HasExactlyNElements(objects, 1, nameof(objects));

			// Get Worksheet Information
			var worksheetInformation = WorksheetInformationService.GetWorksheetInformationForExport(excelObjectType, objects, units, targetVersion);
			var metaData = new WriterMetaData(wrapper, worksheetInformation, units, sourceVersion, targetVersion);

			// Write to Excel.
			WriteSheet(metaData, objects);
		}

		#endregion

		#region Private

		private void WriteSheet(WriterMetaData metaData, IEnumerable<IExcelModuleObject> objects)
		{
			// Write Headers.
			var worksheetDimension = metaData.ExcelWrapper.GetDimensionOfCurrentWorksheet();
			// A missing dimension or zero rows means the sheet is empty, so headers are written
			// only then. A sheet that already has content keeps its existing headers.
			if (worksheetDimension == null || worksheetDimension.Rows == 0)
			{
				WriteHeaders(metaData, ExcelWorksheetType.InformationWorksheet);
			}

			// Write
			var excelObject = objects.Single();

			foreach (var propertyInformation in metaData.WorksheetInformation.Properties)
			{
				// Every property is written at row index 1, the single data position in this sheet
				// layout.
				WriteObject(1, excelObject, propertyInformation, metaData);
			}

			// Finalize Excel Worksheet.
			metaData.ExcelWrapper.AutoFitColumns();
		}

		/// <summary>
		/// Overrides the base hook to throw ModelExchangerException, so the write fails as soon as
		/// a property would need a variable number of columns.
		/// </summary>
		internal override void WriteArrayAsVariableColumns(int rowIndex, Array arrayValue, IPropertyInformation property, WriterMetaData metaData)
		{
			// Variable Columns are not supported for Information Worksheets.
			throw new ModelExchangerException("Variable columns are not supported for information sheets.");
		}

		#endregion
	}
}
