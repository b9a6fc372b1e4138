/*
 * Maps enum values to services that may each support several values, built once in the
 * constructor. GetService checks that the value is defined, then looks it up. It throws
 * NotSupportedException when no service claims the value.
 */
using GarveNor.CodeContracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarveNor.IOC.Patterns
{
	public sealed class FactoryMultiEnum<TEnum, TService> : IFactoryMultiEnum<TEnum, TService>
		where TEnum : Enum
		where TService : IServiceForMultiEnum<TEnum>
	{
		private readonly IDictionary<TEnum, TService> serviceDictionary; 

		public FactoryMultiEnum(IReadOnlyCollection<TService> converters)
		{
			// Each service becomes one pair per supported value; for example, a service supporting
			// A and B adds two entries. A value claimed twice makes ToDictionary throw.
			serviceDictionary = Guard.IsNotNull(converters, nameof(converters))
									 .SelectMany(converter => converter.Supports.Select(value => (Converter: converter, Type: value)))
									 .ToDictionary(item => item.Type, item => item.Converter);
		}

		public TService GetService(TEnum enumValue)
		{
			Guard.IsDefined(enumValue, nameof(enumValue));
			if (serviceDictionary.TryGetValue(enumValue, out TService value))
				return value;

			throw new NotSupportedException($"No class implementing {typeof(TService).Name} for value {enumValue} is available.");
		}
	}
}
