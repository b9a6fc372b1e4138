/*
 * Holds one registration for the property mapper: a getter that reads a value from the model and
 * the output key it is reported under.
 */
using GarveNor.CodeContracts;
using System;

namespace GarveNor.PropertyMapper
{
    public class PropertyMapperInfo<TModel, TOutput>
    {
        public PropertyMapperInfo(Func<TModel, object> getterFunc, TOutput outputValue)
        {
            Guard.IsNotNull(getterFunc, nameof(getterFunc));

            GetterFunc = getterFunc;
            OutputValue = outputValue;
        }

        public Func<TModel, object> GetterFunc { get; }
        public TOutput OutputValue { get; }
    }
}
