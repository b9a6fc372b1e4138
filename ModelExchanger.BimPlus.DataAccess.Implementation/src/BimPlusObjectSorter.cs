/*
 * Orders objects by walking the configurator's type queue and appending all objects of each
 * dequeued type. Objects are matched by exact runtime type, and objects whose type never appears
 * in the queue are left out.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    public class BimPlusObjectSorter : IBimPlusObjectSorter
    {
        private readonly IBimPlusObjectConfigurator objectConfigurator;

        public BimPlusObjectSorter(IBimPlusObjectConfigurator objectConfigurator)
        {
            this.objectConfigurator = Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
        }

        public IReadOnlyList<IBimPlusObject> OrderByDependency(IReadOnlyList<IBimPlusObject> bimPlusObjects)
        {
            Guard.IsNotNull(bimPlusObjects, nameof(bimPlusObjects));
            var returnValue = new List<IBimPlusObject>(bimPlusObjects.Count);
            var grouping = bimPlusObjects.ToLookup(t => t.GetType());
            // The returned queue is consumed by Dequeue, one type per loop pass, until it is
            // empty.
            var typeQueue = objectConfigurator.GetTypeDependencyTree();
            while (typeQueue.Any())
            {
                AddObjectsOfCurrentType(typeQueue, grouping, returnValue);
            }
            return returnValue;
        }

        private static void AddObjectsOfCurrentType(Queue<System.Type> typeQueue,
            ILookup<System.Type, IBimPlusObject> grouping, List<IBimPlusObject> returnValue)
        {
            var type = typeQueue.Dequeue();
            // Types with no objects are simply skipped; objects of the same type keep their input
            // order.
            if (grouping.Contains(type))
            {
                returnValue.AddRange(grouping[type]);
            }
        }
    }
}
