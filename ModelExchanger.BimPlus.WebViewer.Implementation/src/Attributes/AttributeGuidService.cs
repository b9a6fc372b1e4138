/*
 * Collects the attribute ids that apply to a set of objects and their nested children. The tree is
 * flattened, each distinct runtime type is looked up once in the configurator, and the ids from
 * every matching configuration are merged without duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Attributes
{
    public sealed class AttributeGuidService : IAttributeGuidService
    {
        private readonly IBimPlusObjectConfigurator configurator;

        public AttributeGuidService(IBimPlusObjectConfigurator configurator)
        {
            this.configurator = Guard.IsNotNull(configurator, nameof(configurator));
        }

        public IReadOnlyList<Guid> GetAttributeIds(IReadOnlyCollection<IBimPlusObject> objects)
        {
            Guard.IsNotNull(objects, nameof(objects));
            var ids = new List<Guid>();
            // Querying once per distinct type, not once per object, means that many objects of one
            // class cause a single configuration lookup.
            var objectTypes = Flatten(objects).Select(o => o.GetType()).Distinct().ToArray();

            foreach (var objectType in objectTypes)
            {
                AddAttributeIdsWhenAvailable(objectType, ids);
            }

            // Distinct keeps the first occurrence of each id, so the result follows the order in
            // which the types were visited.
            return ids.Distinct().ToArray();
        }

        private void AddAttributeIdsWhenAvailable(Type objectType, List<Guid> list)
        {
            if (configurator.HasConfigurationFor(objectType))
            {
                var config = configurator.GetConfiguration(objectType) as IBimPlusObjectConfiguration;
                // Types with no configuration are skipped silently. A configuration that does not
                // implement IBimPlusObjectConfiguration stops the whole call with
                // NotSupportedException.
                if (config == null) throw new NotSupportedException($"No class implementing IBimPlusObjectConfiguration is defined for {objectType.Name}. Cannot retrieve attribute id's for given type.");
                list.AddRange(config.GetAllAttributesIds());
            }
        }

        public IEnumerable<IBimPlusObject> Flatten(IReadOnlyCollection<IBimPlusObject> list)
        {
            // Walks the tree depth-first and yields children before their parent. For P with
            // children A and B, where A has child C, the order is C, A, B, P. A null Children
            // collection counts as empty.
            return list.SelectMany(item => Flatten(item.Children ?? Array.Empty<IBimPlusObject>()).Concat(new[] { item }));
        }
    }
}
