using System;
using GarveNor.CodeContracts;
using FluentValidation.Resources;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    /// <summary>
    /// Stores an enum condition but adds no IsValid of its own, so it behaves exactly like
    /// DefaultValidator and the stored condition is never consulted.
    /// </summary>
    public class DefaultWhenValidator<TModel, TEnum> : DefaultValidator<TModel> where TEnum : struct, Enum
    {
        private readonly IEnumMapper mapper;
        private readonly Func<TModel, string> conditionPropertyFunc;
        private readonly TEnum conditionValue;

        public DefaultWhenValidator(IEnumMapper mapper, Action<TModel> setterAction, Func<TModel, string> conditionPropertyFunc, TEnum conditionValue, bool applyAlways = false)
            : base(setterAction, applyAlways)
        {
            Guard.IsNotNull(mapper, nameof(mapper));
            Guard.IsNotNull(conditionPropertyFunc, nameof(conditionPropertyFunc));
            Guard.IsDefined(conditionValue, nameof(conditionValue));

            this.mapper = mapper;
            this.conditionPropertyFunc = conditionPropertyFunc;
            this.conditionValue = conditionValue;
        }
    }
}
