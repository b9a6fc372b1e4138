using System;
using System.Configuration;

namespace ModelExchanger.Tools.GUI.Configuration
{
    /// <summary>
    /// Configuration collection keyed by each element's Id; it supports add, remove and clear
    /// entries in config files.
    /// </summary>
    public abstract class BaseCollection<T> : System.Configuration.ConfigurationElementCollection 
        where T : BaseElement, new()
    {
        public override System.Configuration.ConfigurationElementCollectionType CollectionType => ConfigurationElementCollectionType.AddRemoveClearMap;

        protected override ConfigurationElement CreateNewElement() => new T();

        protected override object GetElementKey(ConfigurationElement element) => ((T) element).Id;
        
        
        /// <summary>
        /// Setting replaces any element at that index with the new one.
        /// </summary>
        public T this[int index]
        {
            get => (T) BaseGet(index);

            set
            {
                if (BaseGet(index) != null)
                    BaseRemoveAt(index);

                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Gets a element via its name
        /// </summary>
        /// <param name="id">Go via this id</param>
        public new T this[string id] => (T) BaseGet(id);
        
        /// <summary>
        /// Gets the index of the element
        /// </summary>
        /// <param name="NugetFeed">Element</param>
        public int IndexOf(T NugetFeed)
        {
            return BaseIndexOf(NugetFeed);
        }


        /// <summary>
        /// Adds a new element to the collection
        /// </summary>
        /// <param name="NugetFeed">New element</param>
        public void Add(T NugetFeed)
        {
            BaseAdd(NugetFeed);
        }

        /// <summary>
        /// Passing false to BaseAdd means a duplicate key throws instead of replacing the entry.
        /// </summary>
        protected override void BaseAdd(ConfigurationElement element)
        {
            BaseAdd(element, false);
        }


        /// <summary>
        /// Removes an element from the collection 
        /// </summary>
        /// <param name="NugetFeed">Element</param>
        public void Remove(T NugetFeed)
        {
            // Does nothing when the element is not present.
            if (BaseIndexOf(NugetFeed) >= 0)
                BaseRemove(NugetFeed.Id);
        }

        /// <summary>
        /// Remove an element form the colleciton.
        /// </summary>
        /// <param name="index">Index of the element which should be removed</param>
        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        /// <summary>
        /// Remove an element form the colleciton.
        /// </summary>
        /// <param name="name">Name of the element which should be removed</param>
        public void Remove(string name)
        {
            BaseRemove(name);
        }
        
        public void Clear()
        {
            BaseClear();
        }
    }
}
