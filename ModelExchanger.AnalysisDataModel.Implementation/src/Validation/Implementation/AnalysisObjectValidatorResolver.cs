/*
 * Keys each supplied validator by the object type it declares and returns it on an exact type
 * match, or null when none is registered.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GarveNor.CodeContracts;

    using Interfaces;

    public sealed class AnalysisObjectValidatorResolver : IAnalysisObjectValidatorResolver
    {
        private readonly IDictionary<Type, IAnalysisObjectValidator> registeredValidators;

        public AnalysisObjectValidatorResolver(IEnumerable<IAnalysisObjectValidator> validators)
        {
            validators.IsNotNull(nameof(validators));
            // ToDictionary throws if two validators declare the same object type.
            this.registeredValidators = validators.ToDictionary(x => x.ObjectType, x => x);
        }

        public IAnalysisObjectValidator GetValidatorForType(Type analysisObjectType)
        {
            // There is no base-type or interface fallback: a subtype without its own validator
            // gets null.
            if (!this.registeredValidators.ContainsKey(analysisObjectType))
            {
                return null;
            }

            return this.registeredValidators[analysisObjectType];
        }
    }
}
