/*
 * Keeps a two-way reference index in the model's ReferencesById dictionary, keyed by object id.
 * Each link is stored twice: under the source id as an entry naming the target with IsTarget true,
 * and under the target id as an entry naming the source with IsTarget false. The query methods
 * filter one id's set by that flag, and the add, remove and clear methods update both sides
 * together. Every public method rejects a null model and empty ids before touching the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
  public sealed class ReferenceRepository : IReferenceRepository
  {
    /// <summary>
    /// Returns the ids that objectId links to, which are the entries under objectId flagged
    /// IsTarget.
    /// </summary>
    public IReadOnlyCollection<Guid> GetReferences(StructuralAnalysisModel model, Guid objectId)
    {
      return GetReferences(model, objectId, isTarget: true);
    }

    /// <summary>
    /// Returns the ids that link to objectId, which are the entries under objectId not flagged
    /// IsTarget.
    /// </summary>
    public IReadOnlyCollection<Guid> GetObjectsReferredBy(StructuralAnalysisModel model, Guid objectId)
    {
      return GetReferences(model, objectId, isTarget: false);
    }

    private IReadOnlyCollection<Guid> GetReferences(StructuralAnalysisModel model, Guid objectId, bool isTarget)
    {
      Guard.IsNotNull(model, "model");
      Guard.IsNotEmpty(objectId, "objectId");
      if (!model.ReferencesById.ContainsKey(objectId))
      {
        // An id that has never been linked yields an empty array, not an error.
        return Array.Empty<Guid>();
      }
      // ToArray copies the matches, so later changes to the set do not show in the returned
      // collection.
      return model.ReferencesById[objectId].Where((ReferenceMetadata x) => x.IsTarget == isTarget).Select((ReferenceMetadata x) => x.ObjectId).ToArray();
    }

    /// <summary>
    /// True when objectId links to at least one other object.
    /// </summary>
    public bool HasReferences(StructuralAnalysisModel model, Guid objectId)
    {
      Guard.IsNotNull(model, "model");
      Guard.IsNotEmpty(objectId, "objectId");
      if (model.ReferencesById.ContainsKey(objectId))
      {
        return model.ReferencesById[objectId].Any((ReferenceMetadata x) => x.IsTarget);
      }
      return false;
    }

    /// <summary>
    /// True when at least one other object links to objectId.
    /// </summary>
    public bool IsReferenced(StructuralAnalysisModel model, Guid objectId)
    {
      Guard.IsNotNull(model, "model");
      Guard.IsNotEmpty(objectId, "objectId");
      if (model.ReferencesById.ContainsKey(objectId))
      {
        return model.ReferencesById[objectId].Any((ReferenceMetadata x) => !x.IsTarget);
      }
      return false;
    }

    /// <summary>
    /// For example, AddReference(m, A, B) adds (B, IsTarget true) under A and (A, IsTarget false)
    /// under B. Either set is created if it is missing.
    /// </summary>
    public void AddReference(StructuralAnalysisModel model, Guid fromId, Guid toId)
    {
      Guard.IsNotNull(model, "model");
      Guard.IsNotEmpty(fromId, "fromId");
      Guard.IsNotEmpty(toId, "toId");
      UpdateDictionary(model, fromId, toId, isTarget: true);
      UpdateDictionary(model, toId, fromId, isTarget: false);
    }

    private void UpdateDictionary(StructuralAnalysisModel model, Guid fromId, Guid toId, bool isTarget)
    {
      if (!model.ReferencesById.ContainsKey(fromId))
      {
        model.ReferencesById[fromId] = new HashSet<ReferenceMetadata>();
      }
      // The same object pair can be linked in both directions, because each direction uses a
      // different IsTarget flag on each side.
      model.ReferencesById[fromId].Add(new ReferenceMetadata(toId, isTarget));
    }

    public void RemoveReference(StructuralAnalysisModel model, Guid fromId, Guid toId)
    {
      Guard.IsNotNull(model, "model");
      Guard.IsNotEmpty(fromId, "fromId");
      Guard.IsNotEmpty(toId, "toId");
      // The reverse entry is removed only when fromId has its own set. The entry found is the
      // one matching the other id with the IsTarget flag of this direction.
      if (model.ReferencesById.ContainsKey(fromId))
      {
        ReferenceMetadata referenceMetadata = model.ReferencesById[fromId].ToArray().FirstOrDefault((ReferenceMetadata x) => x.ObjectId == toId && x.IsTarget);
        if (referenceMetadata != null)
        {
          model.ReferencesById[fromId].Remove(referenceMetadata);
        }
        if (model.ReferencesById.ContainsKey(toId))
        {
          // This lookup does not depend on whether a forward entry was found, so a one-sided
          // reverse entry is still removed.
          referenceMetadata = model.ReferencesById[toId].ToArray().FirstOrDefault((ReferenceMetadata x) => x.ObjectId == fromId && !x.IsTarget);
          if (referenceMetadata != null)
          {
            model.ReferencesById[toId].Remove(referenceMetadata);
          }
        }
      }
    }

    public void ClearReferences(StructuralAnalysisModel model, Guid objectId)
    {
      Guard.IsNotNull(model, "model");
      Guard.IsNotEmpty(objectId, "objectId");
      if (model.ReferencesById.ContainsKey(objectId))
      {
        // Only outgoing links are undone here, on both sides. Links from objects that point to
        // this one stay in place on both sides, so this object's own key is removed only when
        // nothing points to it.
        ReferenceMetadata[] array = model.ReferencesById[objectId].Where((ReferenceMetadata x) => x.IsTarget).ToArray();
        // The outgoing entries are copied to an array first because RemoveReference changes the
        // very set they were read from.
        foreach (ReferenceMetadata referenceMetadata in array)
        {
          RemoveReference(model, objectId, referenceMetadata.ObjectId);
        }
        // The empty check runs after the removals. Sets under the target ids that become empty are
        // left in the dictionary.
        if (model.ReferencesById[objectId].Count == 0)
        {
          model.ReferencesById.Remove(objectId);
        }
      }
    }
  }
}
