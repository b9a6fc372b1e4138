using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Events;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Results;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Ids
{
    /// <summary>
    ///     BimPlusDataAccessService related to BIM+ identification.
    /// </summary>
    /// <seealso cref="IBimPlusIdentificationService"/>
    public sealed class BimPlusIdentificationService : IBimPlusIdentificationService
    {
        private readonly IEventService eventService;
        private readonly IBimPlusClient bimPlusClient;

        /// <summary>
        ///     Initializes a new instance of the <see cref="BimPlusIdentificationService"/> class.
        /// </summary>
        /// <param name="bimPlusClient">Instance of BIM+ client.</param>
        /// <param name="eventService">The event service.</param>
        public BimPlusIdentificationService(IBimPlusClient bimPlusClient, IEventService eventService)
        {
            this.bimPlusClient = bimPlusClient.IsNotNull(nameof(bimPlusClient));
            this.eventService = eventService.IsNotNull(nameof(eventService));
        }

        /// <summary>
        ///     Updates the BIM+ objects with their respective BIM+ IDs from BIM+.
        /// </summary>
        /// <param name="projectId">Project ID (G+Z).</param>
        /// <param name="bimPlusObjects">BIM+ objects.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        ///     Task. Updated BIM+ objects.
        /// </returns>
        public async Task UpdateObjectsWithIdsFromBimPlusAsync(Guid projectId,
                                                               IReadOnlyList<IBimPlusObject> bimPlusObjects,
                                                               CancellationToken cancellationToken)
        {
            projectId.IsNotEmpty(nameof(projectId));
            bimPlusObjects.IsNotNull(nameof(bimPlusObjects));

            // Trace logging here and below only reports progress and does not change which IDs are
            // matched.
            eventService.Publish(LogEvent.Trace("Synchronizing IDs with BIM+"));

            // The ID attribute alone is not enough to identify every object.
            // One-dimensional results additionally need their location.
            var bimPlusIds = await bimPlusClient.GetValuesForAttributeAsync<Guid>(projectId, MapperConstants.AdmId, cancellationToken).ConfigureAwait(false);
            // Locations are fetched for the whole project up front, although only curve reactions
            // that share an ID ever use them.
            var bimPlusLocations = await bimPlusClient.GetValuesForAttributeAsync<double>(projectId, MapperConstants.ResultLocation, cancellationToken).ConfigureAwait(false);
            // Groups records by attribute value. For example, three records that carry the same ID
            // become one key mapping to an array of three BIM+ IDs.
            var bimPlusIdDictionary = bimPlusIds.GroupBy(x => x.Value).ToDictionary(x => x.Key, x => x.Select(y => y.Id).ToArray());

            eventService.Publish(LogEvent.Trace($"Downloaded BIM+ IDs for {bimPlusIdDictionary.Count} object(s)"));

            foreach (var bimPlusObject in bimPlusObjects)
            {
                // An object with no match on the platform has any earlier BIM+ ID cleared, so a
                // stale value is not kept.
                if (!bimPlusIdDictionary.ContainsKey(bimPlusObject.Id))
                {
                    bimPlusObject.BimPlusId = null;
                    continue;
                }

                var ids = bimPlusIdDictionary[bimPlusObject.Id];

                if (ids.Length > 1)
                {
                    // Only curve reactions are told apart by location. Any other type with
                    // duplicate IDs falls through and takes the first ID.
                    if (bimPlusObject is BimPlusStructuralCurveReaction oneDResult)
                    {
                        // There are more than one BIM+ IDs with the same value. This means that there are more than one result for 1D objects.
                        // BIM+ identifies 1D results by their position on the bar, so we must compare it.
                        var idValues = bimPlusLocations.First(x => x.Value.Equals(oneDResult.Location) && ids.Contains(x.Id));

                        bimPlusObject.BimPlusId = idValues.Id;
                        continue;
                    }
                }

                // The first ID of the group is used when the ID is unique or the object is not a
                // curve reaction.
                bimPlusObject.BimPlusId = ids[0];
            }
        }
    }
}
