/*
 * Writes objects as rows of one worksheet table. Headers are written only when the sheet is empty,
 * and each object is then written at a row index taken from the sheet's current end row plus its
 * position. Afterwards the sheet is auto-fitted and converted to a table. Start and end trace
 * events wrap the whole write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Events;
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
	/// <inheritdoc />
	public sealed class ExcelWorksheetWriter : ExcelBaseWorksheetWriter, IExcelWorksheetWriter
	{
		#region Constructors

		public ExcelWorksheetWriter(IExcelWorksheetInformationService worksheetInformationService, IEnumerable<IExcelTypeWriter> typeWriters, IEventService eventService) : base(
			worksheetInformationService, typeWriters, eventService)
		{
		}

		#endregion

		#region Properties

		public override ExcelWorksheetType SupportedWorksheetType => ExcelWorksheetType.Worksheet;

		#endregion

		#region Public

		/// <inheritdoc />
		public void Write(IExcelWrapper wrapper, Type excelObjectType, IEnumerable<IExcelModuleObject> objects, SystemOfUnits units, Version sourceVersion, Version targetVersion)
		{
			Guard.IsNotNull(wrapper, nameof(wrapper));
			Guard.IsNotNull(excelObjectType, nameof(excelObjectType));
			// Materialized once so the same array can be passed to the information service and
			// indexed by position.
			var excelObjects = Guard.IsNotNull(objects, nameof(objects)).ToArray();

            EventService.Publish(LogEvent.Trace($"START {nameof(ExcelWorksheetWriter)}({nameof(IExcelWrapper)}, {excelObjectType.Name}, IEnumerable<{nameof(IExcelModuleObject)}>, {units}, {sourceVersion}, {targetVersion})"));

			// Get Worksheet Information
			var worksheetInformation = WorksheetInformationService.GetWorksheetInformationForExport(excelObjectType, excelObjects, units, targetVersion);
			var metaData = new WriterMetaData(wrapper, worksheetInformation, units, sourceVersion, targetVersion);

			// Update ExcelWorksheet dimensions after headers are written.
			var excelWorksheetDimensions = GetUpdatedSheetExcelWorksheetDimensionsAfterHeaders(metaData);

			// Write Objects to Excel sheet
			WriteObjects(excelObjects, excelWorksheetDimensions, metaData);

            EventService.Publish(LogEvent.Trace($"END {nameof(ExcelWorksheetWriter)}({nameof(IExcelWrapper)}, {excelObjectType.Name}, IEnumerable<{nameof(IExcelModuleObject)}>, {units}, {sourceVersion}, {targetVersion})"));
        }

        #endregion

        #region Private

        /// <summary>
        /// Reads the used range of the current sheet. When it is missing or has no rows, headers
        /// are written and the range is read again, so EndRow accounts for the header row.
        /// </summary>
        private ExcelWorksheetDimension GetUpdatedSheetExcelWorksheetDimensionsAfterHeaders(WriterMetaData metaData)
		{
			// Write Headers to Excel Worksheet.
			var worksheetDimension = metaData.ExcelWrapper.GetDimensionOfCurrentWorksheet();
			if (worksheetDimension == null || worksheetDimension.Rows == 0)
			{
				WriteHeaders(metaData, ExcelWorksheetType.Worksheet);
				worksheetDimension = metaData.ExcelWrapper.GetDimensionOfCurrentWorksheet();
			}

			return worksheetDimension;
		}

		private void WriteObjects(IExcelModuleObject[] excelObjects, ExcelWorksheetDimension ExcelWorksheetDimensions, WriterMetaData metaData)
		{
			for (var currentIndex = 0; currentIndex < excelObjects.Length; currentIndex++)
			{
				var excelObject = excelObjects[currentIndex];
				// Each object's row index is the sheet's EndRow plus its position in the array, so
				// the objects fill consecutive rows. For example, EndRow 1 and three objects pass
				// rows 1, 2 and 3 to WriteObject.
				var rowOffset = ExcelWorksheetDimensions.EndRow + currentIndex;

				foreach (var propertyInformation in metaData.WorksheetInformation.Properties)
				{
					WriteObject(rowOffset, excelObject, propertyInformation, metaData);
				}
			}

			// Finalize Sheet.
			metaData.ExcelWrapper.AutoFitColumns();
			// Runs after every row has been written, so the table is built over the finished sheet
			// contents.
			metaData.ExcelWrapper.ConvertCurrentSheetToTable();
		}

		#endregion
	}
}
