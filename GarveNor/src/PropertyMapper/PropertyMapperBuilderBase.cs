/*
 * Collects getter-and-output pairs that subclasses register and replays them against a model,
 * either into a callback or into a dictionary keyed by output value. Pairs run in the order they
 * were registered.
 */
using System;
using System.Collections.Generic;
using GarveNor.CodeContracts;

namespace GarveNor.PropertyMapper
{
    public abstract class PropertyMapperBuilderBase<TModel, TOutput> : IPropertyMapperBuilder<TModel, TOutput>
    {
        private readonly List<PropertyMapperInfo<TModel, TOutput>> list = new List<PropertyMapperInfo<TModel, TOutput>>();

        protected void ForPropertyUse(Func<TModel, object> getterFunc, TOutput output)
        {
            Guard.IsNotNull(getterFunc, nameof(getterFunc));
            list.Add(new PropertyMapperInfo<TModel, TOutput>(getterFunc, output));
        }

        protected void ForPropertyUse(PropertyMapperInfo<TModel, TOutput> item)
        {
            Guard.IsNotNull(item, nameof(item));
            list.Add(item);
        }

        public void MapToActions(TModel model, Action<object, TOutput> action)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(action, nameof(action));
            list.ForEach(x => action.Invoke(x.GetterFunc.Invoke(model), x.OutputValue));
        }

        public IReadOnlyDictionary<TOutput, object> MapToDictionary(TModel model)
        {
            var dictionary = new Dictionary<TOutput, object>();

            // A later pair with the same output key overwrites an earlier one, because the indexer
            // assigns rather than adds.
            MapToActions(model, (value, output) => dictionary[output] = value);

            return dictionary;
        }

        /// <summary>
        /// Casts the untyped model, so a model of another type throws InvalidCastException.
        /// </summary>
        public void MapToActions(object model, Action<object, TOutput> action) => MapToActions((TModel) model, action);
    }
}
