/*
 * Deletes an item together with the objects linked to it. It walks the reference graph in two
 * directions: ids from GetObjectsReferredBy, and ids from GetReferences. A shared set of ids
 * already claimed for deletion carries state across the recursion and stops cycles. An object is
 * claimed only when every id it lists through GetObjectsReferredBy is already claimed, or when it
 * is a region or rib under a surface member root. Children are handled before the item itself, and
 * the item is removed only if nothing outside the claimed set remains in its GetObjectsReferredBy
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Implementation.Repositories;
using ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using GarveNor.CodeContracts;

namespace ModelExchanger.AnalysisDataModel.Implementation
{
	internal sealed class AnalysisModelItemDeleteService : IAnalysisModelItemDeleteService
	{
        /// <summary>
        /// Flags let the entry call combine both directions (value 3); recursive calls narrow this
        /// to a single direction.
        /// </summary>
        [Flags]
		private enum ReferenceDirection
		{
			ReferringTo = 0b_0000_0001,
			ReferredBy = 0b_0000_0010
		}

		private readonly IReferenceRepository referenceRepository;

		private readonly IAnalysisModelRepository modelRepository;

		public AnalysisModelItemDeleteService(IReferenceRepository referenceRepository,
			IAnalysisModelRepository modelRepository)
		{
			this.referenceRepository = referenceRepository.IsNotNull(nameof(referenceRepository));
			this.modelRepository = modelRepository.IsNotNull(nameof(modelRepository));
		}

		public void CascadingRemoveItemFromModel(AnalysisModel model, IAnalysisObject item)
		{
			model.IsNotNull(nameof(model));
			item.IsNotNull(nameof(item));

			// The item is its own root here, and the claimed set starts empty; that empty set is
			// what makes the root pass the check below unconditionally.
			CascadingRemoveItemFromModel(model, item, item, ReferenceDirection.ReferringTo | ReferenceDirection.ReferredBy,
				new HashSet<Guid>());
		}

		private void CascadingRemoveItemFromModel(AnalysisModel model, IAnalysisObject item,
			IAnalysisObject root,
			ReferenceDirection referenceDirection,
			ISet<Guid> idsBeingDeleted
		)
		{
			// An id already in the set has been visited, so returning here ends cycles and
			// repeated paths.
			if (!idsBeingDeleted.Contains(item.Id))
			{
				var referenceIds = referenceRepository
					.GetObjectsReferredBy(model.StructuralAnalysisModel, item.Id).ToArray();

				// Example: deleting root R reaches child C through GetReferences, and C's
				// GetObjectsReferredBy returns {R, X}. X is not claimed, so C is left alone,
				// unless C is a region or rib and R is a surface member.
				if (IsOnlyReferredByObjectsBeingDeleted(idsBeingDeleted, referenceIds)
					|| IsSubElementOfSurface(item, root))
				{
					// The id is claimed before recursing, so descendants that list this item count
					// it as being deleted, and a cycle back to it stops at the check above.
					idsBeingDeleted.Add(item.Id);

					// With a point connection root, referred objects are followed even from items
					// reached only through GetReferences, and the walk below them continues with
					// ReferringTo alone.
					RemoveReferredItems(model, item, root, root is StructuralPointConnection
							? ReferenceDirection.ReferringTo
							: referenceDirection, idsBeingDeleted);
					RemoveReferencingItems(model, item, root, referenceDirection, idsBeingDeleted);
					// Runs after the children, so their removal is already decided; an item
					// claimed only as a surface sub-element can still be kept here if it lists
					// unclaimed ids.
					RemoveItem(model, item, idsBeingDeleted);
				}
			}
		}

		private bool IsSubElementOfSurface(IAnalysisObject item, IAnalysisObject root)
		{
			return root is StructuralSurfaceMember
			       && (
				       item is StructuralSurfaceMemberRegion ||
				       item is StructuralCurveMemberRib
			       );
		}

		private void RemoveItem(AnalysisModel model, IAnalysisObject item, ISet<Guid> idsBeingDeleted)
		{
			if (NoReferencesExist(model, item, idsBeingDeleted))
			{
				modelRepository.Delete(model, item);
			}
		}

		private bool NoReferencesExist(AnalysisModel model, IAnalysisObject item,
			ISet<Guid> idsBeingDeleted)
		{
			var references =
				referenceRepository.GetObjectsReferredBy(model.StructuralAnalysisModel, item.Id);

			// True when the list is empty or every id in it is claimed.
			return references.Count == 0 ||
			       references.Intersect(idsBeingDeleted).SequenceEqual(references);
		}

		private void RemoveReferencingItems(AnalysisModel model, IAnalysisObject item,
			IAnalysisObject root, ReferenceDirection referenceDirection,
			ISet<Guid> idsBeingDeleted)
		{
			if (referenceDirection.HasFlag(ReferenceDirection.ReferredBy))
			{
				var ids = referenceRepository.GetReferences(model.StructuralAnalysisModel, item.Id);

				foreach (var id in ids)
				{
					var childItem = modelRepository.GetById(model, id);
					// Surface members, curve members and ribs that point at the item are never
					// deleted through this path; other objects are walked with ReferredBy only.
					if (childItem != null && IsTypeToDeleteWhenReferencing(childItem))
					{
						CascadingRemoveItemFromModel(model, childItem, root,
							ReferenceDirection.ReferredBy, idsBeingDeleted);
					}
				}
			}
		}

		private bool IsTypeToDeleteWhenReferencing(IAnalysisObject item)
		{
			return !(item is StructuralSurfaceMember || item is StructuralCurveMember || item is StructuralCurveMemberRib);
		}

		private void RemoveReferredItems(AnalysisModel model, IAnalysisObject item,
			IAnalysisObject root,
			ReferenceDirection referenceDirection,
			ISet<Guid> idsBeingDeleted)
		{
			if (referenceDirection.HasFlag(ReferenceDirection.ReferringTo))
			{
				var ids = referenceRepository.GetObjectsReferredBy(model.StructuralAnalysisModel, item.Id);

				foreach (var id in ids)
				{
					var analyticalItem = modelRepository.GetById(model, id);

					if (analyticalItem != null)
					{
						CascadingRemoveItemFromModel(model, analyticalItem, root, referenceDirection,
							idsBeingDeleted);
					}
				}
			}
		}

		private static bool IsOnlyReferredByObjectsBeingDeleted(ISet<Guid> idsBeingDeleted,
			Guid[] referenceIds)
		{
			// The empty-set case is only possible on the root call, since the root is claimed
			// before any recursion.
			return !idsBeingDeleted.Any() || !referenceIds.Except(idsBeingDeleted).Any();
		}
	}
}
