/*
 * Rewrites a stored mapping table after a write in which objects were replaced by new ones.
 * ManageAsync first builds a map from each replaced object's Id to the Ids of its replacement
 * pieces. GetMappings then finds the table through a division named after the topology and a link
 * attribute on one of that division's children. ProcessMappings swaps each matching entry for one
 * copy per piece, and UpdateMapping stores the whole list back on the link object. A missing
 * division or link ends the run with no update, and progress is reported as trace events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarveNor.CodeContracts;
using GarveNor.Events;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Models;
using Newtonsoft.Json.Linq;

namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    public sealed class BimPlusSolidsManager
        : IBimPlusSolidsManager
    {
        private readonly IEventService eventService;
        private readonly IBimPlusClient client;

        /// <summary>
        /// Attribute key under which the link object holds the mapping table; a new Guid is built
        /// on each access.
        /// </summary>
        private Guid mappingTableAttribute => new Guid("d838c532-23b8-4137-a9bd-2874564d7d4d");

        /// <summary>
        /// Attribute key looked up on the division's children; its value is the Guid string of the
        /// object holding the mapping table.
        /// </summary>
        private Guid topologyLinksAttribute => new Guid("06840ff3-6598-4bc2-989e-42cbf73970c1");

        public BimPlusSolidsManager(IBimPlusClient client, IEventService eventService)
        {
            this.client = client.IsNotNull(nameof(client));
            this.eventService = eventService.IsNotNull(nameof(eventService));
        }

        public async Task ManageAsync(IReadOnlyList<IBimPlusObject> list, BimPlusApiConnectionInfo connectionInfo, CancellationToken cancellationToken)
        {
            eventService.Publish(LogEvent.Trace("Attempting to update S2A mapping table for replaced solids"));

            // Quick exit when no object carries the HasBeenReplaced flag at all, so a plain write
            // makes no client calls here.
            if (list.All(x => !x.State.HasFlag(BimPlusObjectState.HasBeenReplaced)))
            {
                eventService.Publish(LogEvent.Trace("No objects found with state 'Replaced'"));
                return;
            }

            // Exact state equality is used here, unlike the flag test above, so a Replaced object
            // without Brep (or with extra flags) gets no entry. Replacements are matched by name
            // prefix, each piece to the longest replaced name it starts with: a replaced "Beam1"
            // picks up created "Beam1_a" and "Beam1_b", and also "Beam10_a" unless "Beam10" was
            // replaced as well. ToDictionary throws if two replaced objects share an Id.
            var newMappings = list.Where(obj => obj.State == (BimPlusObjectState.Deleted | BimPlusObjectState.HasBeenReplaced))
                .ToDictionary(key => key.Id,
                    value => list.Where(obj => obj.State == (BimPlusObjectState.New | BimPlusObjectState.HasReplaced) && obj.Name.StartsWith(value.Name)
                                               && !list.Any(other => other.State == (BimPlusObjectState.Deleted | BimPlusObjectState.HasBeenReplaced) && other.Name.Length > value.Name.Length && obj.Name.StartsWith(other.Name)))
                        .Select(y => y.Id)
                        .ToList()
                );

            var mappings = await GetMappings(connectionInfo, cancellationToken).ConfigureAwait(false);
            // Null means the division or its link child was not found; that was already logged, so
            // the run ends without writing.
            if (mappings == null)
            {
                return;
            }

            eventService.Publish(LogEvent.Trace($"Processing {newMappings.Count} objects that have been replaced with new objects"));

            var updatedMappings = ProcessMappings(mappings.Value.Item2, newMappings);

            await UpdateMapping(mappings.Value.Item1, connectionInfo.RevisionNumber, updatedMappings, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Builds a new list in the original order. Entries whose analytical Id was replaced become
        /// one entry per new piece with the same structural fields, and all other entries are kept.
        /// For example, entry A→S with A mapped to [X, Y] yields X→S and Y→S; if A maps to an empty
        /// list, its entry is dropped.
        /// </summary>
        private List<MappingEntry> ProcessMappings(List<MappingEntry> mappings, IDictionary<Guid, List<Guid>> updateData)
        {
            var result = new List<MappingEntry>();
            foreach (var item in mappings)
            {
                if (updateData.ContainsKey(item.AnalyticalObjectId))
                {
                    var values = updateData[item.AnalyticalObjectId];
                    foreach (var val in values)
                    {
                        result.Add(new MappingEntry
                        {
                            AnalyticalObjectId = val,
                            StructuralObjectDivisionId = item.StructuralObjectDivisionId,
                            StructuralObjectId = item.StructuralObjectId,
                            StructuralRevision = item.StructuralRevision
                        });
                    }
                }
                else
                {
                    // Unreplaced entries must be kept because UpdateMapping overwrites the whole
                    // table with this result.
                    result.Add(item);
                }
            }

            return result;
        }

        private async Task<(Guid, List<MappingEntry>)?> GetMappings(BimPlusApiConnectionInfo connectionInfo, CancellationToken cancellationToken)
        {
            // The division is matched by exact name, the topology id followed by ".S2A"; the first
            // match wins.
            var division = (await client.GetDivisionsAsync(connectionInfo.ProjectId.Value, cancellationToken).ConfigureAwait(false)).FirstOrDefault(x => x.Name == connectionInfo.TopologyId.ToString() + ".S2A");

            if (division == null)
            {
                eventService.Publish(LogEvent.Trace("S2A-Mapping was not found."));
                return null;
            }

            // Only the first child that carries the link attribute is used.
            var firstObj = (await client.GetObjectAsync(division.TopologyId, cancellationToken).ConfigureAwait(false)).Children.FirstOrDefault(x => x.Attributes.Content.ContainsKey(topologyLinksAttribute));

            if (firstObj == null)
            {
                eventService.Publish(LogEvent.Trace("Topology-Links missing"));
                return null;
            }

            eventService.Publish(LogEvent.Trace($"{firstObj.Attributes.Content} was found"));

            var topologyId = new Guid((string)firstObj.Attributes.Content[topologyLinksAttribute]);
            // The link object is read at the revision from the connection info, so the table
            // reflects that revision.
            var link = await client.GetObjectAsync(topologyId, cancellationToken, connectionInfo.RevisionNumber).ConfigureAwait(false);

            // The client reads the attribute as a JSON array; it is converted to the entries here.
            var content = ((JToken)link.Attributes.Content[mappingTableAttribute]).ToObject<List<MappingEntry>>();
            // The link object's Id is returned with the entries so UpdateMapping can reload and
            // store that same object.
            return (topologyId, content);
        }

        private async Task UpdateMapping(Guid topologyId, int? revision, List<MappingEntry> mappings, CancellationToken cancellationToken)
        {
            eventService.Publish(LogEvent.Trace("Updating topology with new mappings"));

            // The object is fetched again at the same revision and only the table attribute is
            // replaced, so its other attributes are written back as read.
            var result = await client.GetObjectAsync(topologyId, cancellationToken, revision).ConfigureAwait(false);
            result.Attributes.Content[mappingTableAttribute] = mappings;
            await client.UpdateObjectAsync(result, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// One row of the mapping table, linking an analytical object to a structural object with
        /// its division and revision; GetMappings fills these properties from the stored JSON by
        /// name.
        /// </summary>
        private sealed class MappingEntry
        {
            public Guid AnalyticalObjectId { get; set; }

            public Guid StructuralObjectDivisionId { get; set; }

            public int StructuralRevision { get; set; }

            public Guid StructuralObjectId { get; set; }
        }
    }
}
