/*
 * Reads a whole workbook stream into an ExcelModel. It opens the stream in the shared wrapper,
 * reads the unit system and compatibility version from it, and validates the worksheet names
 * against the configured types. Each configured type is then read from its worksheet by the reader
 * for that worksheet type, and the result is merged into the model. The wrapper is stateful: Open
 * must come first, and each per-type read switches its current worksheet before the sheet reader
 * uses it.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Implementation.Readers.Infrastructure;
using ModelExchanger.Excel.DataAccess.Implementation.Validators;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Tools.Excel;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.FluentValidation;
using GarveNor.Validation.Messages;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace ModelExchanger.Excel.DataAccess.Implementation.Readers
{
	public sealed class ExcelDocumentReader : IExcelDocumentReader
	{
		private readonly IEventService eventService;
		private readonly IExcelMetaDataReaderService metaDataReaderService;
		private readonly IExcelModelService excelModelService;
		private readonly IWorksheetNameValidator worksheetNameValidator;
		private readonly IExcelWorksheetReaderRepository readerRepository;
		private readonly IExcelWrapper wrapper;
		private readonly IExcelObjectConfigurator objectConfigurator;

		public ExcelDocumentReader(IExcelWorksheetReaderRepository readerRepository, IExcelWrapper wrapper,
			IExcelModelService excelModelService, IWorksheetNameValidator worksheetNameValidator,
			IExcelObjectConfigurator objectConfigurator, IExcelMetaDataReaderService metaDataReaderService, IEventService eventService)
		{
			this.eventService = eventService;
			this.metaDataReaderService = metaDataReaderService.IsNotNull(nameof(metaDataReaderService));
			this.readerRepository = readerRepository.IsNotNull(nameof(readerRepository));
			this.wrapper = wrapper.IsNotNull(nameof(wrapper));
			this.excelModelService = excelModelService.IsNotNull(nameof(excelModelService));
			this.worksheetNameValidator = worksheetNameValidator.IsNotNull(nameof(worksheetNameValidator));
			this.objectConfigurator = objectConfigurator.IsNotNull(nameof(objectConfigurator));
			this.eventService = eventService.IsNotNull(nameof(eventService));
		}

		public ExcelModel Read(Stream file, Version targetVersion)
		{
			file.IsReadable(nameof(file));
			targetVersion.IsNotNull(nameof(targetVersion));

			eventService.Publish(LogEvent.Trace($"START ExcelDocumentReader.Read(Stream, {targetVersion})"));
			wrapper.Open(file);

			var unitSystem = metaDataReaderService.ReadSystemOfUnits(wrapper, objectConfigurator);
			var sourceVersion = metaDataReaderService.ReadCompatibilityVersion(wrapper, objectConfigurator);
			// Kept before any capping below, so the model can report the version the file actually
			// declared.
			var originalVersion = sourceVersion;

			eventService.Publish(LogEvent.Debug($"Determined SystemOfUnits from file: {unitSystem}"));
			eventService.Publish(LogEvent.Debug($"Determined SAF version from file: {sourceVersion}"));

			var types = objectConfigurator.GetConfiguredTypes();
			var worksheetWarnings = worksheetNameValidator.Validate(wrapper, types).ToList();

			// A file newer than the last entry of SupportedSafVersions is not rejected. A warning
			// is added to the worksheet warnings, and the file is read as that last version.
			if (sourceVersion > ExcelConstants.SupportedSafVersions.Last())
			{
				var versionWarning =
					$"SAF version '{sourceVersion}' is not supported. " +
					$"The latest supported version by this module is '{ExcelConstants.SupportedSafVersions.Last()}'. " +
					$"We will attempt to process the file as '{ExcelConstants.SupportedSafVersions.Last()}', but the resulting data may be incorrect or incomplete.";
				eventService.Publish(LogEvent.Warn(versionWarning));
				worksheetWarnings.Add(new ValidationResult(
					new ExcelWorksheetIdentifier("Model"),
					new ValidationMessageBase("Version", versionWarning, "ERR_VERSION", new Dictionary<string, object>()),
					ValidationMessageSeverity.Warning));
				sourceVersion = ExcelConstants.SupportedSafVersions.Last();
			}

			// The model starts with no objects and carries the validation warnings. Each type's
			// read returns a new merged model that replaces this one.
			var model = new ExcelModel(new IExcelObject[0], worksheetWarnings, unitSystem);

			eventService.Publish(LogEvent.Info($"Reading SAF v{sourceVersion} as v{targetVersion} and {unitSystem} unit system."));
			foreach (var type in types)
				model = Read(type, model, unitSystem, sourceVersion, targetVersion);

			// Set after the loop, so the merges cannot replace it.
			model.OriginalVersion = originalVersion;

			eventService.Publish(LogEvent.Trace($"END ExcelDocumentReader.Read(Stream, {targetVersion})"));

			return model;
		}

		/// <summary>
		/// Returns the model unchanged when the type is not marked for import, when targetVersion
		/// falls outside its inclusive MinimumVersion–MaximumVersion range, or when its worksheet
		/// cannot be selected. For example, with a range of 1.0–2.0, a target of 2.0 is read and a
		/// target of 2.1 is skipped.
		/// </summary>
		private ExcelModel Read(Type type, ExcelModel model, SystemOfUnits units, Version sourceVersion, Version targetVersion)
		{
			var configuration = objectConfigurator.GetConfiguration(type);
			if (!configuration.Import)
			{
				eventService.Publish(LogEvent.Debug($"{configuration.ConfiguredType.Name} is not configured for import, skipping..."));
				return model;
			}

			if (!(configuration.MinimumVersion <= targetVersion
				&& targetVersion <= configuration.MaximumVersion))
			{
				eventService.Publish(LogEvent.Debug($"{configuration.ConfiguredType.Name} is not compatible with {targetVersion}, skipping... ({configuration.MinimumVersion}-{configuration.MaximumVersion})"));
				return model;
			}

			var reader = readerRepository.Get(configuration.WorksheetType);

			// Selecting the sheet changes the wrapper's current worksheet, which the sheet reader
			// then reads from. A missing sheet is skipped here without a log message.
			if (wrapper.SetCurrentWorksheet(configuration.Worksheet))
			{
				eventService.Publish(LogEvent.Info($"Processing sheet {configuration.Worksheet}"));
				model = excelModelService.Merge(model, reader.Read(wrapper, type, units, sourceVersion, targetVersion));
			}

			return model;
		}
	}
}
