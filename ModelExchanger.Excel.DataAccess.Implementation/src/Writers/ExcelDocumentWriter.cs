/*
 * Writes a set of model objects into an Excel workbook on a stream, with one worksheet per
 * exported object type. The public Write materializes the objects once. It then builds a queue of
 * their distinct runtime types, keeping only types whose configuration allows export for the
 * target version, ordered by worksheet order. Next it opens the wrapper on the stream and hands
 * each type's objects to the sheet writer that the repository picks by worksheet type. Finally it
 * saves. The wrapper is shared state: Open comes before every sheet write and Save after the last
 * one, and when nothing is left to write the wrapper is never opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.Exceptions;
using GarveNor.FluentConfiguration;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Tools.Excel;

namespace ModelExchanger.Excel.DataAccess.Implementation.Writers
{
	/// <inheritdoc />
	public sealed class ExcelDocumentWriter : IExcelDocumentWriter
	{
		#region Fields

		private readonly IEventService eventService;
		private readonly IExcelWrapper wrapper;
		private readonly IExcelWorksheetWriterRepository writerRepository;
		private readonly IExcelObjectConfigurator objectConfigurator;

		#endregion

		#region Constructors

		/// <summary>
		/// Initialize a new instance of <see cref="ExcelDocumentWriter"/>.
		/// </summary>
		/// <param name="writerRepository">The <see cref="IExcelWorksheetWriterRepository"/>.</param>
		/// <param name="wrapper">The <see cref="IExcelWrapper" />.</param>
		/// <param name="objectConfigurator">The <see cref="IExcelObjectConfigurator"/>.</param>
		/// <param name="eventService">The <see cref="IEventService"/>.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="writerRepository"/>
		/// or <paramref name="wrapper"/>
		/// or <paramref name="objectConfigurator"/>
		/// or <paramref name="eventService"/>
		/// is <c>null</c>.
		/// </exception>
		public ExcelDocumentWriter(IExcelWorksheetWriterRepository writerRepository, IExcelWrapper wrapper, IExcelObjectConfigurator objectConfigurator, IEventService eventService)
		{
			this.eventService = eventService;
			this.writerRepository = Guard.IsNotNull(writerRepository, nameof(writerRepository));
			this.wrapper = Guard.IsNotNull(wrapper, nameof(wrapper));
			this.objectConfigurator = Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));

			this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
		}

		#endregion

		#region Public

		/// <inheritdoc />
		public void Write(Stream stream, IEnumerable<IExcelModuleObject> objects, SystemOfUnits units, Version sourceVersion, Version targetVersion)
		{
			Guard.IsWritable(stream, nameof(stream));
			Guard.IsNotNull(objects, nameof(objects));
			Guard.IsDefined(units, nameof(units));
			Guard.IsNotNull(sourceVersion, nameof(sourceVersion));
			Guard.IsNotNull(targetVersion, nameof(targetVersion));

			eventService.Publish(LogEvent.Trace($"START {nameof(ExcelDocumentWriter)}.{nameof(Write)}(Stream, IEnumerable<{nameof(IExcelModuleObject)}>, {units}, {sourceVersion}, {targetVersion})"));

			// Materializes the sequence once, reusing it when it is already an array, because
			// CreateQueue and every per-type filter enumerate it again.
			var excelModuleObjects = objects as IExcelModuleObject[] ?? objects.ToArray();

			// Returning here, before Open, means the stream is not touched when there is nothing
			// to write.
			if (!excelModuleObjects.Any())
			{
				eventService.Publish(LogEvent.Info("No objects to write."));
				return;
			}

			// Create Queue
			var objectTypeQueue = CreateQueue(excelModuleObjects, targetVersion);

			// Every type can still be dropped by its export flag or version range, which is a
			// second way to end up with nothing to write.
			if (objectTypeQueue.Count == 0)
			{
				eventService.Publish(LogEvent.Info("No objects to write."));
				return;
			}

			// Open File
			wrapper.Open(stream);

			// Write all the objects
			while (objectTypeQueue.Count > 0)
			{
				// Types leave the queue in ascending WorksheetOrder, so that value decides the
				// order in which sheets are created and filled.
				var currentType = objectTypeQueue.Dequeue();
				Write(excelModuleObjects, objectConfigurator.GetConfiguration(currentType), units, sourceVersion, targetVersion);
			}

			// Save Excel File
			wrapper.Save();

			eventService.Publish(LogEvent.Trace($"END {nameof(ExcelDocumentWriter)}.{nameof(Write)}(Stream, IEnumerable<{nameof(IExcelModuleObject)}>, {units}, {sourceVersion}, {targetVersion})"));
		}

		#endregion

		#region private

		/// <summary>
		/// Creates the configuration's worksheet first, then selects the objects the configured
		/// type accepts. IsInstanceOfType also accepts instances of derived types. The sheet writer
		/// is chosen by the configuration's WorksheetType and receives the shared wrapper together
		/// with the selected objects.
		/// </summary>
		private void Write(IEnumerable<IExcelModuleObject> objects, IExcelObjectConfiguration config, SystemOfUnits units, Version sourceVersion, Version targetVersion)
		{
			wrapper.CreateWorksheet(config.Worksheet);

			var relevantObjects = objects
				.Where(obj => config.ConfiguredType.IsInstanceOfType(obj))
				.ToArray();

			var currentTypeWriter = writerRepository.Get(config.WorksheetType);

			eventService.Publish(LogEvent.Info($"Writing {relevantObjects.Length} {config.ConfiguredType.Name} object(s) from {sourceVersion} to sheet '{config.Worksheet}' as {targetVersion}"));

			// Write objects
			currentTypeWriter.Write(wrapper, config.ConfiguredType, relevantObjects, units, sourceVersion, targetVersion);
		}

		/// <summary>
		/// Keeps a distinct runtime type only when Export is set and MinimumVersion &lt;=
		/// targetVersion &lt;= MaximumVersion, with both bounds inclusive. For example, a range of
		/// 1.0-2.0 keeps target 2.0 but skips 2.1. OrderBy is stable, so types with equal
		/// WorksheetOrder keep their relative order from the distinct type list.
		/// </summary>
		private Queue<Type> CreateQueue(IEnumerable<IExcelModuleObject> objects, Version targetVersion)
		{
			eventService.Publish(LogEvent.Debug($"Creating queue of types to write for version {targetVersion}"));

			var allTypesToWrite = objects.Select(obj => obj.GetType()).Distinct().ToArray();

			var typesWithOrder = new List<(Type type, int orderNumber)>();

			// Determine object order by checking configuration. Only write objects that are configured to be exported.
			foreach (var typeToWrite in allTypesToWrite)
			{
				var config = objectConfigurator.GetConfiguration(typeToWrite);

				if (!config.Export)
				{
					eventService.Publish(LogEvent.Debug($"{config.ConfiguredType.Name} is not configured for export, skipping..."));
				}
				else if (config.MinimumVersion > targetVersion || targetVersion > config.MaximumVersion)
				{
					eventService.Publish(LogEvent.Debug($"{config.ConfiguredType.Name} is not compatible with {targetVersion}, skipping... ({config.MinimumVersion}-{config.MaximumVersion})"));
				}
				else
				{
					typesWithOrder.Add((typeToWrite, config.WorksheetOrder));
				}
			}

			// Order types.
			var orderedTypes = typesWithOrder
				.OrderBy(tuple => tuple.orderNumber)
				.Select(tuple => tuple.type);

			// Create queue for quick enumeration
			return new Queue<Type>(orderedTypes);
		}

		#endregion
	}
}
