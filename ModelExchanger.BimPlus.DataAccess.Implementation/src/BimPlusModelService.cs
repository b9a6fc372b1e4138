/*
 * Writes a model's data onto a BimPlus division object. ExportAsync first loads the project object
 * and aborts if its stored system of units is the opposite of the model's, Metric against Imperial
 * or the reverse. Only after that check does it load the division object, copy the upload-flagged
 * property values onto it and send it back. The service keeps no state between calls beyond its
 * three injected dependencies.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.Exceptions;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Others;

namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    public sealed class BimPlusModelService : IBimPlusModelService
    {
        private readonly IEventService eventService;
        private readonly IBimPlusObjectConfigurator configurator;
        private readonly IBimPlusClient client;

        public BimPlusModelService(IBimPlusClient client, IBimPlusObjectConfigurator configurator, IEventService eventService)
        {
            this.client = Guard.IsNotNull(client, nameof(client));
            this.configurator = Guard.IsNotNull(configurator, nameof(configurator));
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
        }

        public async Task ExportAsync(BimPlusModelInformation model,
            ModelExchanger.BimPlus.Client.Models.BimPlusApiConnectionInfo info,
            CancellationToken cancellationToken)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(info, nameof(info));
            this.eventService.Publish(LogEvent.Info("Synchronizing model data"));
            // The unit check runs before the division is fetched, so a mismatch throws before
            // anything is written. ProjectId and DivisionId are nullable, and .Value throws if
            // either has no value.
            await CompareSystemOfUnitsAsync(info.ProjectId.Value, model.SystemOfUnits, cancellationToken)
                .ConfigureAwait(continueOnCapturedContext: false);
            var obj = await this.client.GetObjectAsync(info.DivisionId.Value, cancellationToken).ConfigureAwait(false);
            await this.UpdateAsync(obj, model, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
        }

        private async Task UpdateAsync(Client.Models.BimPlusApiObject apiObject, BimPlusModelInformation ourObject, CancellationToken cancellationToken)
        {
            var ourObjConfiguration = configurator.GetConfiguration(typeof(BimPlusModelInformation));
            // Writes go into the attribute dictionary keyed by content attribute id, and indexer
            // assignment adds or overwrites. Properties with an empty id are skipped because they
            // have no key to store under.
            foreach (var propertyConfiguration in ourObjConfiguration.Properties.Where(x => x.Upload && x.ContentAttributeId != Guid.Empty))
            {
                var value = propertyConfiguration.GetPropertyValue(ourObject);
                // Enum values are stored as their integer value, so a member whose underlying
                // value is 2 is sent as 2.
                if ((value != null) && value.GetType().IsEnum)
                {
                    value = Convert.ToInt32(value);
                }

                apiObject.Attributes.Content[propertyConfiguration.ContentAttributeId] = value;
            }

            // A second pass sets properties mapped onto the API object itself rather than its
            // attribute dictionary. A property that meets both filters is written in both places.
            foreach (var propertyConfiguration in ourObjConfiguration.Properties.Where(x => x.Upload && x.IsMappedWithBimPlusApiObjectPropertyValue))
            {
                var value = propertyConfiguration.GetPropertyValue(ourObject);
                if ((value != null) && value.GetType().IsEnum)
                {
                    value = Convert.ToInt32(value);
                }

                propertyConfiguration.SetMappedBimPlusApiObjectPropertyValue(apiObject, value);
            }

            apiObject.Name = ourObject.Name;
            await client.UpdateObjectAsync(apiObject, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            // The update has already been sent at this point, so cancelling only raises an
            // exception after the write.
            cancellationToken.ThrowIfCancellationRequested();
        }

        private async Task CompareSystemOfUnitsAsync(Guid projectId, AnalysisDataModel.Enums.SystemOfUnits systemOfUnits, CancellationToken cancellationToken)
        {
            var obj = await this.client.GetObjectAsync(projectId, cancellationToken).ConfigureAwait(false);
            // If the project has no units attribute, no check is made and the export goes on.
            if (obj.Attributes.Content.ContainsKey(MapperConstants.ProjectSystemOfUnits))
            {
                // The stored value is parsed as a GUID from its string form. Any GUID other than
                // the two unit constants passes the check.
                var currentPrjSystemUnit = Guid.Parse(obj.Attributes.Content[MapperConstants.ProjectSystemOfUnits].ToString());
                if ((currentPrjSystemUnit == BimPlusConstants.ProjectUnitsMetric) && (systemOfUnits == AnalysisDataModel.Enums.SystemOfUnits.Imperial))
                {
                    throw new ModelExchangerException("Unable to export the current model to the selected project. The project is defined in Metric while the model is defined in Imperial.");
                }

                if ((currentPrjSystemUnit == BimPlusConstants.ProjectUnitsImperial) && (systemOfUnits == AnalysisDataModel.Enums.SystemOfUnits.Metric))
                {
                    throw new ModelExchangerException("Unable to export the current model to the selected project. The project is defined in Imperial while the model is defined in Metric.");
                }
            }
            // Cancellation is checked only after the comparison, before the division object is
            // fetched.
            cancellationToken.ThrowIfCancellationRequested();
        }
    }
}
