/*
 * Registry of named objects fetched by name and type, with typed lists, all types and all items, a
 * count and Reset. Safe and Derived variants sit beside the plain getters.
 */
using System;
using System.Collections.Generic;

namespace GarveNor.Mappers
{
    public interface IReferenceDictionary
    {
        int Count { get; }

        /// <summary>
        /// keyExpression is optional and defaults to null; when given, it maps an item to its
        /// string key.
        /// </summary>
        void AddItem<T>(T item, Func<T, string> keyExpression = null) where T : IHasName;

        T GetReferenceObject<T>(string nameOfObject) where T : IHasName;

        T SafeGetReferenceObject<T>(string nameOfObject) where T : IHasName;
        T GetDerivedReferenceObject<T>(string nameOfObject) where T : IHasName;


        IReadOnlyList<T> GetItemsOfType<T>() where T : IHasName;

        IReadOnlyList<T> SafeGetItemsOfType<T>() where T : IHasName;


        IReadOnlyList<T> GetItemsFor<T>(IEnumerable<string> names) where T : IHasName;

        IReadOnlyList<Type> GetTypes();

        IReadOnlyList<IHasName> GetAllItems();

        void Reset();
    }
}
