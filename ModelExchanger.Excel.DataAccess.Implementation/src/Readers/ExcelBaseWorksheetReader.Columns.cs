using ModelExchanger.Excel.DataAccess.Implementation.Information;
using ModelExchanger.Excel.DataAccess.Implementation.Readers.Infrastructure;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using GarveNor.Events;
using GarveNor.FluentValidation;
using System;
using System.Collections.Generic;

namespace ModelExchanger.Excel.DataAccess.Implementation.Readers
{
	/// <summary>
	/// Cell reading half of the base reader: puts the cell values of a row into the object, through
	/// the property configurations.
	/// </summary>
	public abstract partial class ExcelBaseWorksheetReader
	{
		/// <summary>
		/// Reads one cell into the property. A cell that cannot be parsed adds an error and marks the
		/// row invalid; the property then keeps its value.
		/// </summary>
		internal void ReadFixedColumn(IExcelModuleObject instance, List<ValidationResult> validationErrors, RowStatus status,
			int rowIndex, int colIndex, IPropertyInformation property, ExcelReaderSupportedTypes converterType, ReaderMetaData metaData)
		{
			if (!TryReadCellValue(out var value, metaData.ExcelWrapper, rowIndex, colIndex, converterType))
			{
				AddInvalidCellError(instance, validationErrors, status, property, value, converterType, metaData);
				return;
			}

			status.ModifyValues(new RowStatus(isValid: true, isEmpty: IsEmptyValue(value)));
			SetPropertyValue(instance, value, property, metaData);
		}

		/// <summary>
		/// Reads the columns of a variable property, in the order of their header indexes, into one
		/// array with an element per column; blank cells stay empty elements.
		/// </summary>
		internal void ReadVariableColumn(IExcelModuleObject instance, List<ValidationResult> validationErrors, RowStatus status,
			int rowIndex, IPropertyInformation property, ExcelReaderSupportedTypes converterType, ReaderMetaData metaData)
		{
			var values = Array.CreateInstance(property.PropertyType, property.Columns.Count);
			var isValid = true;

			for (var index = 0; index < property.Columns.Count; index++)
			{
				if (!TryReadCellValue(out var value, metaData.ExcelWrapper, rowIndex, property.Columns[index].RowOrColumnIndex, converterType))
				{
					AddInvalidCellError(instance, validationErrors, status, property, value, converterType, metaData);
					isValid = false;
					continue;
				}

				status.ModifyValues(new RowStatus(isValid: true, isEmpty: IsEmptyValue(value)));
				values.SetValue(value, index);
			}

			if (isValid)
			{
				SetPropertyValue(instance, values, property, metaData);
			}
		}

		/// <summary>
		/// A type reader for the property's type turns the cell value into the model value first;
		/// the configuration then applies the version compatibilities and the unit system.
		/// </summary>
		private void SetPropertyValue(IExcelModuleObject instance, object value, IPropertyInformation property, ReaderMetaData metaData)
		{
			var configuration = property.Configuration;

			if (typeReaders.TryGetValue(configuration.PropertyType, out var typeReader))
			{
				EventService.Publish(LogEvent.Debug($"Executing type reader for {configuration.PropertyType.Name}"));
				value = typeReader.SetValueToRead(instance, value, metaData.UnitSystem);
			}

			configuration.SetPropertyValue(instance, value, metaData.UnitSystem, metaData.SourceVersion, metaData.TargetVersion);
		}

		private void AddInvalidCellError(IExcelModuleObject instance, List<ValidationResult> validationErrors, RowStatus status,
			IPropertyInformation property, object rawValue, ExcelReaderSupportedTypes converterType, ReaderMetaData metaData)
		{
			var header = property.Configuration.GetHeader(metaData.UnitSystem, metaData.SourceVersion);
			validationErrors.Add(new ValidationResult(instance,
				new InvalidCellValueMessage(header, rawValue?.ToString(), converterType.ToString()),
				ValidationMessageSeverity.Error));
			status.ModifyValues(new RowStatus(isValid: false, isEmpty: false));
		}
	}
}
