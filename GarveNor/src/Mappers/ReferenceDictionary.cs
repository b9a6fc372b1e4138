using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;

namespace GarveNor.Mappers
{
    /// <summary>
    /// Objects already mapped within one operation, stored per runtime type under their name (or
    /// the key given when added). A later item with the same type and key replaces the earlier one.
    /// </summary>
    public class ReferenceDictionary : IReferenceDictionary
    {
        private readonly Dictionary<Type, Dictionary<string, IHasName>> itemsByType = new Dictionary<Type, Dictionary<string, IHasName>>();

        public int Count => itemsByType.Values.Sum(items => items.Count);

        public void AddItem<T>(T item, Func<T, string> keyExpression = null) where T : IHasName
        {
            Guard.IsNotNull(item, nameof(item));

            var type = item.GetType();
            if (!itemsByType.TryGetValue(type, out var items))
            {
                items = new Dictionary<string, IHasName>();
                itemsByType.Add(type, items);
            }

            items[(keyExpression != null ? keyExpression(item) : item.Name) ?? string.Empty] = item;
        }

        /// <summary>
        /// Looks among items of exactly type T; throws when none has that name.
        /// </summary>
        public T GetReferenceObject<T>(string nameOfObject) where T : IHasName
        {
            Guard.IsNotNull(nameOfObject, nameof(nameOfObject));

            if (itemsByType.TryGetValue(typeof(T), out var items) && items.TryGetValue(nameOfObject, out var item))
            {
                return (T)item;
            }

            throw new KeyNotFoundException($"No {typeof(T).Name} named '{nameOfObject}' has been mapped.");
        }

        /// <summary>
        /// As <see cref="GetReferenceObject{T}"/>, but gives default(T) for a missing name or item.
        /// </summary>
        public T SafeGetReferenceObject<T>(string nameOfObject) where T : IHasName
        {
            if (nameOfObject != null && itemsByType.TryGetValue(typeof(T), out var items) && items.TryGetValue(nameOfObject, out var item))
            {
                return (T)item;
            }

            return default(T);
        }

        /// <summary>
        /// Looks among items of T and of every type derived from it; throws when none has that name.
        /// </summary>
        public T GetDerivedReferenceObject<T>(string nameOfObject) where T : IHasName
        {
            Guard.IsNotNull(nameOfObject, nameof(nameOfObject));

            foreach (var pair in itemsByType.Where(pair => typeof(T).IsAssignableFrom(pair.Key)))
            {
                if (pair.Value.TryGetValue(nameOfObject, out var item))
                {
                    return (T)item;
                }
            }

            throw new KeyNotFoundException($"No {typeof(T).Name} or derived type named '{nameOfObject}' has been mapped.");
        }

        /// <summary>
        /// Throws when no item of exactly type T has been added.
        /// </summary>
        public IReadOnlyList<T> GetItemsOfType<T>() where T : IHasName
        {
            if (!itemsByType.TryGetValue(typeof(T), out var items))
            {
                throw new KeyNotFoundException($"No {typeof(T).Name} has been mapped.");
            }

            return items.Values.Cast<T>().ToArray();
        }

        public IReadOnlyList<T> SafeGetItemsOfType<T>() where T : IHasName
        {
            return itemsByType.TryGetValue(typeof(T), out var items) ? items.Values.Cast<T>().ToArray() : Array.Empty<T>();
        }

        /// <summary>
        /// The items of exactly type T with the given names, in that order; throws on a missing name.
        /// </summary>
        public IReadOnlyList<T> GetItemsFor<T>(IEnumerable<string> names) where T : IHasName
        {
            Guard.IsNotNull(names, nameof(names));

            return names.Select(GetReferenceObject<T>).ToArray();
        }

        public IReadOnlyList<Type> GetTypes() => itemsByType.Keys.ToArray();

        public IReadOnlyList<IHasName> GetAllItems() => itemsByType.Values.SelectMany(items => items.Values).ToArray();

        public void Reset() => itemsByType.Clear();
    }
}
