/*
 * Passes export and import calls on to services resolved from a service provider, and relays log
 * events from that provider's event service to the injected one. The log subscription is made in
 * the constructor and held until Dispose, so events are relayed only during the wrapper's
 * lifetime. Each Export and Import call resolves its service from the provider anew and returns
 * that service's result unchanged. It also rebuilds validation results so their identifiers have
 * all parts filled in.
 */
namespace ModelExchanger.Excel.Conversion.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using GarveNor.CodeContracts;
    using GarveNor.Events;
    using GarveNor.FluentValidation;
    using GarveNor.Validation.Messages;
    using ModelExchanger.AnalysisDataModel;
    using ModelExchanger.Excel.DataAccess.Contracts;
    using ModelExchanger.Excel.DataAccess.Models;
    using GarveNor.Extensions;
    using SafEvents = GarveNor.Events;

    public sealed class SafModuleWrapper : ISafModuleWrapper, IDisposable
    {
        private readonly IServiceProvider scope;

        private readonly IEventService eventService;

        /// <summary>
        /// Held so Dispose can end the relay of log events.
        /// </summary>
        private readonly SafEvents.IEventSubscription logSubscription;

        public SafModuleWrapper(
            IServiceProvider scope,
            IEventService eventService)
        {
            this.scope = scope.IsNotNull(nameof(scope));
            this.eventService = eventService.IsNotNull(nameof(eventService));

            // Subscribing in the constructor means log events raised during any later Export or
            // Import are relayed; the subscription uses the event service resolved from the
            // provider, not the injected one.
            this.logSubscription = this.scope.GetService<SafEvents.IEventService>().Subscribe<SafEvents.LogEvent>(this.OnLog);
        }

        /// <summary>
        /// Each level is republished at the same-named level with the message unchanged; an unknown
        /// level throws ArgumentOutOfRangeException from inside the event handler.
        /// </summary>
        private void OnLog(SafEvents.LogEvent log)
        {
            switch (log.Severity)
            {
                case SafEvents.LogEvent.Level.Debug:
                    this.eventService.Publish(LogEvent.Debug(log.Message));
                    break;

                case SafEvents.LogEvent.Level.Trace:
                    this.eventService.Publish(LogEvent.Trace(log.Message));
                    break;

                case SafEvents.LogEvent.Level.Info:
                    this.eventService.Publish(LogEvent.Info(log.Message));
                    break;

                case SafEvents.LogEvent.Level.Warn:
                    this.eventService.Publish(LogEvent.Warn(log.Message));
                    break;

                case SafEvents.LogEvent.Level.Error:
                    this.eventService.Publish(LogEvent.Error(log.Message));
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The four Export overloads differ only in how many arguments they pass on; where both are
        /// given, the target version comes before the source version.
        /// </summary>
        public ExcelExportResult Export(Stream stream, ExcelModel model)
        {
            return this.scope.GetService<IExcelExportService>().Export(stream, model);
        }

        public ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion)
        {
            return this.scope.GetService<IExcelExportService>().Export(stream, model, targetVersion);
        }

        public ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion)
        {
            return this.scope.GetService<IExcelExportService>().Export(stream, model, targetVersion, sourceVersion);
        }

        public ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion, ExcelModelValidity validity)
        {
            return this.scope.GetService<IExcelExportService>().Export(stream, model, targetVersion, sourceVersion, validity);
        }

        /// <summary>
        /// Import resolves its service per call in the same way as Export.
        /// </summary>
        public ExcelModel Import(Stream stream)
        {
            return this.scope.GetService<IExcelImportService>().Import(stream);
        }

        public ExcelModel Import(Stream stream, Version targetVersion)
        {
            return this.scope.GetService<IExcelImportService>().Import(stream, targetVersion);
        }

        /// <summary>
        /// Disposing only ends the log relay; the service provider is not disposed here.
        /// </summary>
        public void Dispose()
        {
            this.logSubscription?.Dispose();
        }

        /// <summary>
        /// Missing object identifiers, names or groupings become "Unknown" so the converted result
        /// always has all three (rows validated on export carry no grouping).
        /// </summary>
        public ValidationResult ConvertSafValidationResult(ValidationResult value)
        {
            // Each message is rebuilt from its field name, default text and code with a new empty
            // dictionary, so nothing else on the source message is copied. Severity goes through
            // ConvertSafValidationMessageSeverity, which throws for any value other than Error,
            // Information or Warning.
            return new ValidationResult(
                new AnalysisObjectIdentifier(
                    value.Identifier.ObjectIdentifier ?? "Unknown",
                    value.Identifier.ObjectName ?? "Unknown",
                               value.Identifier.ObjectGrouping ?? "Unknown"),
                value.ValidationResults
                    .Select(message => new ValidationMessageBase(
                                       message.FieldName,
                                       message.DefaultErrorMessage,
                                       message.ErrorMessageCode,
                                       new Dictionary<string, object>()))
                    .ToArray(),
                this.ConvertSafValidationMessageSeverity(value.Severity));
        }

        private ValidationMessageSeverity ConvertSafValidationMessageSeverity(ValidationMessageSeverity value)
        {
            switch (value)
            {
                case ValidationMessageSeverity.Error:
                    return ValidationMessageSeverity.Error;
                case ValidationMessageSeverity.Information:
                    return ValidationMessageSeverity.Information;
                case ValidationMessageSeverity.Warning:
                    return ValidationMessageSeverity.Warning;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
