/*
 * Works out which objects in an upload list are new, updated, unchanged, deleted or replacements,
 * by checking them against the previous revision held on the server. The first entry point imports
 * the whole previous revision and compares it with the current model. It then tags the list in
 * three passes: ordinary objects by their own Id, curve reactions by their member, and deleted
 * proxy elements against like-named new elements. The file-upload entry point reads only objects
 * from the previous revision's topology and matches them by name. Both paths lower the revision
 * number on the shared connection info for the download, restore it afterwards, and add deleted
 * placeholders to the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper.Internal;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.Exceptions;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Comparison;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.Conversion.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Results;

namespace ModelExchanger.BimPlus.Conversion.Implementation.Comparison
{
    /// <summary>
    /// Holds no state besides its four collaborators, so the same instance can be reused across
    /// calls; all results are written into the caller's list and its objects.
    /// </summary>
    public class BimPlusComparisonService : IBimPlusComparisonService
    {
        private readonly IBimPlusClient bimPlusClient;
        private readonly IBimPlusImportService importService;
        private readonly IAnalysisModelComparisonService analysisModelComparisonService;
        private readonly IEventService eventService;

        /// <summary>
        /// Each dependency is checked by Guard.IsNotNull before it is stored.
        /// </summary>
        public BimPlusComparisonService(IBimPlusImportService importService, IAnalysisModelComparisonService analysisModelComparisonService, IEventService eventService, IBimPlusClient bimPlusClient)
        {
            this.importService = Guard.IsNotNull(importService, nameof(importService));
            this.analysisModelComparisonService = Guard.IsNotNull(analysisModelComparisonService, nameof(analysisModelComparisonService));
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
            this.bimPlusClient = Guard.IsNotNull(bimPlusClient, nameof(bimPlusClient));
        }


        public async Task CompareAndTagObjectsAsync(AnalysisModel model, BimPlusApiConnectionInfo bimPlusApiConnectionInfo, List<IBimPlusObject> bimPlusObjects, CancellationToken cancellationToken)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(bimPlusApiConnectionInfo, nameof(bimPlusApiConnectionInfo));
            Guard.IsNotNull(bimPlusObjects, nameof(bimPlusObjects));

            // Fetches the differences between the previous revision and the in-memory model; the
            // connection info's revision number is the same again once this returns.
            AnalysisModelComparison comparisonResult = await this.GetComparison(model, bimPlusApiConnectionInfo, cancellationToken);

            // When nothing differs, no object's State is touched here, so the list keeps whatever
            // states it already had.
            if (comparisonResult.New.Count > 0 || comparisonResult.Updated.Count > 0 || comparisonResult.Deleted.Count > 0)
            {
                // The order matters: TagBimPlusObjects appends the Deleted placeholders that
                // TagReplacedSolids later looks up with Single, and TagResults overrides the
                // states that the first pass gave to curve reactions.
                this.TagBimPlusObjects(bimPlusObjects, comparisonResult);

                this.TagResults(bimPlusObjects, comparisonResult);

                this.TagReplacedSolids(bimPlusObjects, comparisonResult);
            }

            // This runs whether or not differences were found. It only promotes objects whose
            // State is exactly Unchanged, so flagged states such as New|HasReplaced are left
            // alone.
            if (bimPlusApiConnectionInfo.ForceUploadForUnchangedObjects)
            {
                bimPlusObjects.Where(x => x.State == BimPlusObjectState.Unchanged).ForAll(instance => instance.State = BimPlusObjectState.Updated);
            }
        }

        private async Task<AnalysisModelComparison> GetComparison(AnalysisModel model, BimPlusApiConnectionInfo bimPlusApiConnectionInfo, CancellationToken cancellationToken)
        {
            // The revision number is temporarily set one lower so that the import downloads the
            // predecessor; for example 5 becomes 4 and is set back to 5 after comparing. A null or
            // zero value fails the > 0 test and is used as it is.
            int? currentRevisionNumber = bimPlusApiConnectionInfo.RevisionNumber;

            bimPlusApiConnectionInfo.RevisionNumber = bimPlusApiConnectionInfo.RevisionNumber > 0 ? bimPlusApiConnectionInfo.RevisionNumber - 1 : bimPlusApiConnectionInfo.RevisionNumber;

            this.eventService.Publish(LogEvent.Trace(string.Format("Downloading revision {0} for comparison with revision {1}", bimPlusApiConnectionInfo.RevisionNumber.GetValueOrDefault(), currentRevisionNumber.GetValueOrDefault())));
            AnalysisModel previousModel = await this.importService.ImportAsync(bimPlusApiConnectionInfo, cancellationToken).ConfigureAwait(false);

            this.eventService.Publish(LogEvent.Trace("Comparing models"));
            // The previous model is passed first and the current model second, so New holds
            // entries present only now and Deleted holds entries present only before;
            // ProjectInformation and ModelInformation are handed over as the type array.
            AnalysisModelComparison result = this.analysisModelComparisonService.Compare(previousModel, model, new[] { typeof(ProjectInformation), typeof(ModelInformation) });
            bimPlusApiConnectionInfo.RevisionNumber = currentRevisionNumber;
            return result;
        }

        private void TagBimPlusObjects(List<IBimPlusObject> bimPlusObjects, AnalysisModelComparison comparisonResult)
        {
            this.eventService.Publish(LogEvent.Trace($"Tagging {comparisonResult.New.Count} new, {comparisonResult.Updated.Count} updated and {comparisonResult.Deleted.Count} deleted objects"));
            foreach (IBimPlusObject bimPlusObject in bimPlusObjects)
            {
                // New is checked before Updated, so an Id found in both is tagged New; Ids in
                // neither end up Unchanged, which resets any earlier state.
                if (comparisonResult.New.ContainsKey(bimPlusObject.Id))
                {
                    bimPlusObject.State = BimPlusObjectState.New;
                }
                else if (comparisonResult.Updated.ContainsKey(bimPlusObject.Id))
                {
                    bimPlusObject.State = BimPlusObjectState.Updated;
                }
                else
                {
                    bimPlusObject.State = BimPlusObjectState.Unchanged;
                }
            }

            // Deleted objects are not in the current list, so a placeholder is appended for each,
            // taking its object type name and name from the comparison entry. The caller's list
            // grows by Deleted.Count.
            foreach (KeyValuePair<Guid, AnalysisModelComparisonEntry> deletedObject in comparisonResult.Deleted)
            {
                bimPlusObjects.Add(new BimPlusDeletedObject
                {
                    Id = deletedObject.Key,
                    State = BimPlusObjectState.Deleted,
                    TopologyName = "DeletedObjects",
                    ObjectType = deletedObject.Value.Type.Name,
                    Name = deletedObject.Value.Name
                });
            }
        }

        /// <summary>
        /// Curve reactions take their state from the member they belong to rather than from their
        /// own Id, so a reaction follows its member. Unlike the first pass, it can also become
        /// Deleted when its member was removed.
        /// </summary>
        private void TagResults(List<IBimPlusObject> bimPlusObjects, AnalysisModelComparison comparisonResult)
        {
            this.eventService.Publish(LogEvent.Trace("Tagging result objects"));
            List<BimPlusStructuralCurveReaction> bimPlusStructuralCurveReactions = bimPlusObjects.OfType<BimPlusStructuralCurveReaction>().ToList();
            foreach (BimPlusStructuralCurveReaction bimPlusStructuralCurveReaction in bimPlusStructuralCurveReactions)
            {
                if (comparisonResult.New.ContainsKey(bimPlusStructuralCurveReaction.MemberId))
                {
                    bimPlusStructuralCurveReaction.State = BimPlusObjectState.New;
                }
                else if (comparisonResult.Updated.ContainsKey(bimPlusStructuralCurveReaction.MemberId))
                {
                    bimPlusStructuralCurveReaction.State = BimPlusObjectState.Updated;
                }
                else if (comparisonResult.Deleted.ContainsKey(bimPlusStructuralCurveReaction.MemberId))
                {
                    bimPlusStructuralCurveReaction.State = BimPlusObjectState.Deleted;
                }
                else
                {
                    bimPlusStructuralCurveReaction.State = BimPlusObjectState.Unchanged;
                }
            }
        }

        private void TagReplacedSolids(List<IBimPlusObject> bimPlusObjects, AnalysisModelComparison comparisonResult)
        {
            // All returns true for an empty Deleted dictionary, so a comparison without deletions
            // also leaves here.
            if (comparisonResult.Deleted.All(x => x.Value.Type != typeof(StructuralProxyElement)))
            {
                // No deleted solids found in deleted objects -> nothing to since they can't be replaced
                return;
            }

            var deletedProxyElements = comparisonResult.Deleted.Where(x => x.Value.Type == typeof(StructuralProxyElement)).ToList();

            foreach (KeyValuePair<Guid, AnalysisModelComparisonEntry> deletedProxyElement in deletedProxyElements)
            {
                // Candidates are new entries whose name begins with the deleted element's name,
                // e.g. deleted "Slab" matches "Slab-1", "Slab-2" and also "SlabX".
                var replacedElements = comparisonResult.New.Where(x => x.Value.Name.StartsWith(deletedProxyElement.Value.Name)).ToList();

                // One candidate is always accepted. Several are accepted only if every name
                // continues with "-" after the prefix: "Slab-1" and "Slab-2" pass, while "Slab-1"
                // and "SlabX" fail and reach the throw below. Zero candidates skip to the debug
                // message.
                if (replacedElements.Count == 1 || (replacedElements.Count > 1 && replacedElements.All(x => x.Value.Name.Substring(deletedProxyElement.Value.Name.Length).StartsWith("-"))))
                {
                    // The placeholder added in TagBimPlusObjects has State exactly Deleted at this
                    // point, and Single throws if none or several match the Id.
                    IBimPlusObject deletedBimPlusObject = bimPlusObjects.Single(x => x.State == BimPlusObjectState.Deleted && x.Id == deletedProxyElement.Key);
                    // The flag is combined with Deleted, giving Deleted|HasBeenReplaced, so later
                    // equality tests against Deleted alone no longer match this object.
                    deletedBimPlusObject.State |= BimPlusObjectState.HasBeenReplaced;

                    // Only objects still exactly New are flagged. The query is materialised with
                    // ToList before their State changes inside the loop.
                    foreach (IBimPlusObject replacedObject in bimPlusObjects.Where(x => x.State == BimPlusObjectState.New && replacedElements.Any(y => y.Value.Id == x.Id)).ToList())
                    {
                        replacedObject.State |= BimPlusObjectState.HasReplaced;
                    }

                    continue;
                }

                if (replacedElements.Count > 1)
                {
                    throw new ModelExchangerException($"It appears that the solid '{deletedProxyElement.Value.Name}' has been replaced with more than one objects with the same name.");
                }

                this.eventService.Publish(LogEvent.Debug($"No replacements found for '{deletedProxyElement.Value.Name}'. Seems to be deleted instead of replaced."));
            }
        }

        public async Task CompareAndTagObjectsForFileUploadAsync(AnalysisModel model, BimPlusApiConnectionInfo bimPlusApiConnectionInfo, List<IBimPlusObject> bimPlusObjects, CancellationToken cancellationToken)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(bimPlusApiConnectionInfo, nameof(bimPlusApiConnectionInfo));
            Guard.IsNotNull(bimPlusObjects, nameof(bimPlusObjects));

            // Tag unuploaded solids as deleted.
            eventService.Publish(LogEvent.Trace("Determining replaced solids for async file upload workflow"));
            // The previous revision's objects come from the server instead of a full import; an
            // empty result ends the method with no states changed.
            List<BimPlusApiObject> solidObjects = await GetSolidsFromModel(bimPlusApiConnectionInfo, cancellationToken).ConfigureAwait(false);

            if(!solidObjects.Any())
            {
                return;
            }

            // Proxy elements of the current model are indexed by Id; ToDictionary throws if two of
            // them share an Id.
            var modelObjects = model.OfType<StructuralProxyElement>().ToDictionary(x => x.Id, x => x);

            foreach (BimPlusApiObject oldSolid in solidObjects)
            {
                // The model Id of a server object is read from its attribute content under the
                // MapperConstants.AdmId key; Guid.Parse throws when the stored text is not a GUID.
                var objectId = Guid.Parse(oldSolid.Attributes.Content[MapperConstants.AdmId].ToString());
                if (!modelObjects.ContainsKey(objectId))
                {
                    // Only server objects missing from the current model reach here. The same
                    // name-prefix rule applies as in TagReplacedSolids, but it runs over every
                    // upload object, not only those tagged New.
                    var replacedElements = bimPlusObjects.Where(x => x.Name.StartsWith(oldSolid.Name)).ToList();

                    if (replacedElements.Count == 1 || (replacedElements.Count > 1 && replacedElements.All(x => x.Name.Substring(oldSolid.Name.Length).StartsWith("-"))))
                    {
                        eventService.Publish(LogEvent.Debug($"Found {replacedElements.Count} replacement(s) for solid '{oldSolid.Name}'"));

                        // The placeholder also records the server object's own Id in BimPlusId
                        // next to the model Id, and gets both Deleted and HasBeenReplaced flags at
                        // once.
                        bimPlusObjects.Add(new BimPlusDeletedObject
                        {
                            BimPlusId = oldSolid.Id,
                            Id = objectId,
                            Name = oldSolid.Name,
                            ObjectType = nameof(StructuralProxyElement),
                            State = BimPlusObjectState.Deleted | BimPlusObjectState.HasBeenReplaced,
                            TopologyName = "DeletedObjects"
                        });

                        // Replacements are assigned New|HasReplaced outright, which discards any
                        // state they had before.
                        replacedElements.ForEach(x => x.State = BimPlusObjectState.New | BimPlusObjectState.HasReplaced);
                        continue;
                    }

                    if (replacedElements.Count > 1)
                    {
                        throw new ModelExchangerException($"It appears that the solid '{oldSolid.Name}' has been replaced with more than one objects with the same name.");
                    }

                    eventService.Publish(LogEvent.Debug($"No replacements found for '{oldSolid.Name}'. Seems to be deleted instead of replaced."));
                }
            }
        }

        private async Task<List<BimPlusApiObject>> GetSolidsFromModel(BimPlusApiConnectionInfo bimPlusApiConnectionInfo, CancellationToken cancellationToken)
        {
            int? currentRevisionNumber = bimPlusApiConnectionInfo.RevisionNumber;

            // Same temporary step back as in GetComparison. Only GetObjectsAsync receives the
            // lowered revision; the division lookup does not take one.
            bimPlusApiConnectionInfo.RevisionNumber = bimPlusApiConnectionInfo.RevisionNumber > 0 ? bimPlusApiConnectionInfo.RevisionNumber - 1 : bimPlusApiConnectionInfo.RevisionNumber;

            this.eventService.Publish(LogEvent.Trace(string.Format("Downloading solids from revision {0} for comparison with revision {1}", bimPlusApiConnectionInfo.RevisionNumber.GetValueOrDefault(), currentRevisionNumber.GetValueOrDefault())));
            // DivisionId.Value throws InvalidOperationException when no division id is set.
            BimPlusApiDivision previousModelDivision = await bimPlusClient.GetDivisionAsync(bimPlusApiConnectionInfo.DivisionId.Value, cancellationToken).ConfigureAwait(false);

            // An empty TopologyId leaves nothing to query. The revision number is restored on this
            // early return as well, and the empty list makes the caller stop.
            if (previousModelDivision.TopologyId == Guid.Empty)
            {
                eventService.Publish(LogEvent.Warn($"There was no topology present on model '{bimPlusApiConnectionInfo.DivisionId}'. Either this is a new model or the async file processing on the server hasn't finished yet."));
                bimPlusApiConnectionInfo.RevisionNumber = currentRevisionNumber;
                return new List<BimPlusApiObject>();
            }

            // Every object under the division's topology that matches the fixed identifier
            // argument is read at the lowered revision, with the All filter.
            BimPlusApiObject[] solidObjects = await bimPlusClient.GetObjectsAsync(previousModelDivision.TopologyId, "ee9497f6-c4c7-4d7c-9a2e-c9db15ef10b4", GetObjectsFilterType.All, bimPlusApiConnectionInfo.RevisionNumber, cancellationToken).ConfigureAwait(false);

            bimPlusApiConnectionInfo.RevisionNumber = currentRevisionNumber;
            return solidObjects.ToList();
        }
    }
}
