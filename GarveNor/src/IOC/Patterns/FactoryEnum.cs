/*
 * Maps each enum value to the one service whose Supports names it, built once in the constructor.
 * Two services supporting the same value make ToDictionary throw ArgumentException. GetService
 * rejects undefined values, then throws NotSupportedException when no service claims the value.
 */
using GarveNor.CodeContracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarveNor.IOC.Patterns
{
	public sealed class FactoryEnum<TEnum, TService> : IFactoryEnum<TEnum, TService>
		where TEnum : Enum
		where TService : IServiceForEnum<TEnum>
	{
		private readonly IDictionary<TEnum, TService> serviceDictionary;

		public FactoryEnum(IReadOnlyCollection<TService> converters)
		{
			serviceDictionary = Guard.IsNotNull(converters, nameof(converters))
									 .ToDictionary(c => c.Supports);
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
