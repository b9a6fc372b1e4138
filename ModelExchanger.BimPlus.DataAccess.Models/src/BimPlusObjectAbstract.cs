/*
 * Shared base for the BIM object models in this namespace. It holds identity fields (Name, Id and
 * an optional BimPlusId), a state, a topology name and an ordered list of child objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;

namespace ModelExchanger.BimPlus.DataAccess.Models
{
    public abstract class BimPlusObjectAbstract : IBimPlusObject
    {
        private readonly List<IBimPlusObject> children = new List<IBimPlusObject>();

        /// <summary>
        /// Protected, so only derived model classes can be created; it sets nothing, so Id stays
        /// Guid.Empty until assigned.
        /// </summary>
        protected BimPlusObjectAbstract()
        {
        }

        public string Name { get; set; }
        public Guid Id { get; set; }
        public Guid? BimPlusId { get; set; }

        /// <summary>
        /// Exposes the backing list itself, so a reader also sees children that are added later.
        /// </summary>
        public IReadOnlyList<IBimPlusObject> Children => children;

        public void AddChild(IBimPlusObject childObject)
        {
            // No null or duplicate check is made; children keep insertion order.
            children.Add(childObject);
        }

        public IReadOnlyList<T> ChildrenOfType<T>()
        {
            // OfType filters by runtime type and skips null entries; ToList then takes a copy, so
            // later AddChild calls do not change the returned list.
            return children.OfType<T>().ToList().AsReadOnly();
        }

        public BimPlusObjectState State { get; set; }
        public string TopologyName { get; set; }
    }
}
