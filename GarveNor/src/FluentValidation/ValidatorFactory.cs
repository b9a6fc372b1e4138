/*
 * Gets FluentValidation validators from a service provider and keeps each one in a dictionary, so
 * the provider is asked only once per key for the life of the factory. Both lookup methods share
 * that one dictionary.
 */
using System;
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using System.Collections.Generic;
using FluentValidation;

namespace GarveNor.FluentValidation
{
    public class ValidatorFactory : IValidatorFactory
    {
        private readonly IServiceProvider serviceProvider;
        /// <summary>
        /// The generic method keys entries by IValidator&lt;T&gt;, while the Type method keys them
        /// by the model type itself.
        /// </summary>
        private readonly IDictionary<Type, IValidator> dictionary = new Dictionary<Type, IValidator>();
        public ValidatorFactory(IServiceProvider serviceProvider)
        {
            Guard.IsNotNull(serviceProvider, nameof(serviceProvider));

            this.serviceProvider = serviceProvider;
        }


        public IValidator<T> GetValidator<T>()
        {
            if (!dictionary.TryGetValue(typeof(IValidator<T>), out var validator))
            {
                validator = serviceProvider.GetService<IValidator<T>>();

                // The result is stored whatever it is, so a null from the provider is returned
                // again on later calls without asking the provider.
                dictionary.Add(typeof(IValidator<T>), validator);
            }

            return (IValidator<T>) validator;
        }

        public IValidator GetValidator(Type type)
        {
            if (!dictionary.TryGetValue(type, out var validator))
            {
                validator = (IValidator) serviceProvider.GetService(typeof(IValidator<>).MakeGenericType(type));

                dictionary.Add(type, validator);
            }

            return validator;
        }
    }
}
