/*
 * Reads worksheet cells into typed values and provides the shared helpers that concrete worksheet
 * readers build on. DetermineType maps a property type to an ExcelReaderSupportedTypes flag value,
 * with the Array bit added for array properties. TryReadCellValue takes that flag value and sends
 * the cell through a matching string conversion, either as one value or as a ';'-separated list.
 * IsEmptyObject and IsEmptyValue let a reader tell whether a filled instance holds any data at
 * all. ReaderMetaData bundles the inputs for one sheet read.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Implementation.Information;
using ModelExchanger.Excel.DataAccess.Implementation.Readers.Infrastructure;
using ModelExchanger.Excel.DataAccess.Implementation.Readers.TypeReaders;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Tools.Excel;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.Exceptions;
using GarveNor.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ModelExchanger.Excel.DataAccess.Implementation.Readers
{
	public abstract partial class ExcelBaseWorksheetReader
	{
		protected readonly IExcelObjectConfigurator ObjectConfigurator;
		protected readonly IExcelWorksheetInformationService WorksheetInformationService;
		/// <summary>
		/// Keyed by each reader's ExcelType; ToDictionary throws if two injected readers report the
		/// same ExcelType.
		/// </summary>
		private readonly IDictionary<Type, IExcelTypeReader> typeReaders;
		protected readonly IEventService EventService;

		protected ExcelBaseWorksheetReader(IExcelObjectConfigurator objectConfigurator,
			IExcelWorksheetInformationService worksheetInformationService, IEnumerable<IExcelTypeReader> typeReaders, IEventService eventService)
		{
			ObjectConfigurator = objectConfigurator.IsNotNull(nameof(objectConfigurator));
			WorksheetInformationService = worksheetInformationService.IsNotNull(nameof(worksheetInformationService));
			this.typeReaders = typeReaders.IsNotNull(nameof(typeReaders)).ToDictionary(x => x.ExcelType);
			EventService = eventService.IsNotNull(nameof(eventService));
		}

		internal ExcelReaderSupportedTypes DetermineType(Type propertyType)
		{
			ExcelReaderSupportedTypes type;
			// The array flag is captured before the element type replaces propertyType, so that
			// information is not lost.
			var array = propertyType.IsArray;
			propertyType = propertyType.HasElementType ? propertyType.GetElementType() : propertyType;
			if (propertyType == typeof(string))
				type = ExcelReaderSupportedTypes.String;
			else if (propertyType == typeof(double) || propertyType == typeof(double?))
				type = ExcelReaderSupportedTypes.Double;
			else if (propertyType == typeof(int) || propertyType == typeof(int?))
				type = ExcelReaderSupportedTypes.Integer;
			else if (propertyType == typeof(Guid) || propertyType == typeof(Guid?))
				type = ExcelReaderSupportedTypes.Guid;
			else if (propertyType == typeof(DateTime) || propertyType == typeof(DateTime?))
				type = ExcelReaderSupportedTypes.DateTime;
			else if (propertyType == typeof(Version))
				type = ExcelReaderSupportedTypes.Version;
			else
				throw new NotSupportedException($"Type '{propertyType.Name}' is not a supported type in to be read from an Excel file.");
			// For example, typeof(double?[]) has element type double?, which maps to Double, and
			// the result is Double | Array.
			if (array) type |= ExcelReaderSupportedTypes.Array;
			return type;
		}

		internal bool TryReadCellValue(out object result, IExcelWrapper wrapper, int rowIndex, int colIndex,
			ExcelReaderSupportedTypes type = ExcelReaderSupportedTypes.String)
		{
			var array = (type & ExcelReaderSupportedTypes.Array) == ExcelReaderSupportedTypes.Array;
			// The Array bit is removed so the switch sees only the element kind, while the array
			// variable decides between the single and list readers.
			type = array ? type ^ ExcelReaderSupportedTypes.Array : type;

			switch (type)
			{
				case ExcelReaderSupportedTypes.Double:
					return !array
						? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => value.ParseDoubleAsInvariant())
						: TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => value.ParseDoubleAsInvariant());
				// A leading sign is accepted: -1 stands for "no edge" where an internal edge is named.
				case ExcelReaderSupportedTypes.Integer:
					return !array
						? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => int.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var number) ? number : (int?)null)
						: TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => int.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var number) ? number : (int?)null);
				case ExcelReaderSupportedTypes.Guid:
					return !array
						? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => value.ParseGuidAsInvariant())
						: TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => value.ParseGuidAsInvariant());
				case ExcelReaderSupportedTypes.DateTime:
					return !array
						? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => value.ParseAsDateTimeInvariant())
						: TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => value.ParseAsDateTimeInvariant());
				case ExcelReaderSupportedTypes.Version:
					return !array
						? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => value.ParseAsVersion())
						: TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => value.ParseAsVersion());
				case ExcelReaderSupportedTypes.Array:
					// Logs the sheet, row and column before throwing, so the failing cell can be
					// traced.
					EventService.Publish(LogEvent.Error($"Attempted to read {wrapper.CurrentWorksheetName} sheet, row {rowIndex}, column {colIndex} as Array, which is impossible."));
					throw new ModelExchangerException("Array should never be the type to be read");
				case ExcelReaderSupportedTypes.String:
				default:
					return !array
						? TryReadCellValueAsType(out result, wrapper, rowIndex, colIndex, value => (string)value)
						: TryReadCellValueAsArrayOfType(out result, wrapper, rowIndex, colIndex, value => (string)value);
			}
		}

		/// <summary>
		/// A blank or whitespace cell counts as a successful read with a null result, so empty
		/// cells are not reported as parse errors.
		/// </summary>
		private bool TryReadCellValueAsType<TValue>(out object result, IExcelWrapper wrapper, int rowIndex, int colIndex, Func<string, TValue> conversion)
		{
			var cellValue = wrapper.GetStringValue(rowIndex, colIndex);
			if (string.IsNullOrWhiteSpace(cellValue))
			{
				result = null;
				return true;
			}

			return TryParseCellValueAsType(out result, cellValue, conversion);
		}

		/// <summary>
		/// A conversion signals failure by returning null. In that case the raw cell text is put in
		/// result so the caller can still see it, and false is returned.
		/// </summary>
		private bool TryParseCellValueAsType<TValue>(out object result, string cellValue, Func<string, TValue> conversion)
		{
			var parsedValue = conversion(cellValue);
			if (parsedValue != null)
			{
				result = parsedValue;
				return true;
			}

			result = cellValue;
			return false;
		}

		/// <summary>
		/// On failure, result still holds the partly parsed array rather than the raw text.
		/// </summary>
		private bool TryReadCellValueAsArrayOfType<TValue>(out object result, IExcelWrapper wrapper, int rowIndex, int colIndex, Func<string, TValue> conversion)
		{
			var parsedValues = new List<TValue>();
			var cellValue = wrapper.GetStringValue(rowIndex, colIndex);

			if (string.IsNullOrWhiteSpace(cellValue))
			{
				result = null;
				return true;
			}

			// ToArray forces every part to be parsed before All runs, so parsedValues gets one
			// entry per part even after a failure; All alone would stop at the first false. For
			// example, "1;x;3" read as Integer gives [1, null, 3] and returns false.
			var allParsed = cellValue.Split(';')
				.Select(part =>
				{
					var parseSuccess = TryParseCellValueAsType(out var parsed, part, conversion);
					// A failed part is stored as default(TValue) so array positions still line up
					// with the cell's parts.
					parsedValues.Add(parseSuccess ? (TValue)parsed : default);

					return parseSuccess;
				}).ToArray().All(parseSuccess => parseSuccess);

			result = parsedValues.ToArray();

			return allParsed;
		}

		/// <summary>
		/// Returns true only when every configured property is empty. Variable-column properties
		/// hold arrays, and each element is checked. An empty array adds nothing, so it leaves the
		/// result true.
		/// </summary>
		protected bool IsEmptyObject(IExcelModuleObject instance, WorksheetInformation info)
		{
			var empty = true;
			foreach (var prop in info.Properties)
			{
				var value = prop.Configuration.GetPropertyValue(instance);
				if (!prop.Configuration.IsVariableColumn)
				{
					empty &= IsEmptyValue(value);
				}
				else
				{
					var values = (Array) value;
					foreach (var arrayValue in values)
						empty &= IsEmptyValue(arrayValue);
				}
			}

			return empty;
		}

		/// <summary>
		/// Only whitespace-only strings, Guid.Empty and null count as empty. Values such as 0 or
		/// 0.0 count as data.
		/// </summary>
		protected static bool IsEmptyValue(object value)
		{
			switch (value)
			{
				case string valueString:
					return string.IsNullOrWhiteSpace(valueString);
				case Guid valueGuid:
					return valueGuid == Guid.Empty;
				default:
					return value == null;
			}
		}

		/// <summary>
		/// Versions are stored without a null check, while the unit system must be a defined
		/// SystemOfUnits value.
		/// </summary>
		internal sealed class ReaderMetaData
		{
			public ReaderMetaData(IExcelWrapper wrapper, SystemOfUnits units, Version sourceVersion, Version targetVersion, Type objectType,
				WorksheetInformation worksheetInformation)
			{
				ExcelWrapper = wrapper.IsNotNull(nameof(wrapper));
				UnitSystem = units.IsDefined(nameof(units));
				SourceVersion = sourceVersion;
				TargetVersion = targetVersion;
				ObjectType = objectType.IsNotNull(nameof(objectType));
				WorksheetInformation = worksheetInformation.IsNotNull(nameof(worksheetInformation));
			}

			public IExcelWrapper ExcelWrapper { get; }

			public SystemOfUnits UnitSystem { get; }

			public Version SourceVersion { get; }

			public Version TargetVersion { get; }

			public Type ObjectType { get; }

			public WorksheetInformation WorksheetInformation { get; }
		}
	}
}
