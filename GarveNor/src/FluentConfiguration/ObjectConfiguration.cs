/*
 * Holds the setup for one configured type: the type itself, which must not be null, a list of
 * property configurations that subclasses fill through the protected list and expose read-only,
 * and the types the configured type depends on. DependsOn must be called before
 * DependsOnAdditional, which appends to what DependsOn stored. Calling DependsOn again replaces
 * the stored types.
 */
using System;
using System.Collections.Generic;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;

namespace GarveNor.FluentConfiguration
{
	public abstract class ObjectConfiguration<TPropertyConfiguration> : IObjectConfiguration<TPropertyConfiguration>
	{
		public Type ConfiguredType { get; }
		public IReadOnlyList<TPropertyConfiguration> Properties => ConfiguredProperties;

		protected readonly List<TPropertyConfiguration> ConfiguredProperties = new List<TPropertyConfiguration>();
		/// <summary>
		/// Stays null until DependsOn is called, so DependsOn() returns null until then.
		/// </summary>
		private Type[] _dependsOnTypes;

		protected ObjectConfiguration(Type configuredType)
		{
			ConfiguredType = Guard.IsNotNull(configuredType, nameof(configuredType));
		}

		protected void DependsOn(params Type[] dependingOnTypes)
		{
			Guard.IsNotNull(dependingOnTypes, nameof(dependingOnTypes));
			Guard.HasAtLeastNElements(dependingOnTypes, 1, nameof(dependingOnTypes));
			_dependsOnTypes = dependingOnTypes;
		}

		protected void DependsOnAdditional(params Type[] dependingOnTypes)
		{
			Guard.IsNotNull(dependingOnTypes, nameof(dependingOnTypes));
			Guard.HasAtLeastNElements(dependingOnTypes, 1, nameof(dependingOnTypes));

			// A second call on an unconfigured object fails here rather than silently starting a
			// new list.
			if (_dependsOnTypes == null || _dependsOnTypes.Length == 0)
				throw new ModelExchangerException($"An error occurred while trying to configure additional types on which {ConfiguredType.Name} depends.",
												  new FluentConfigurationException($"{nameof(DependsOnAdditional)}() can only be used when types have already been configured using {nameof(DependsOn)}()"));

			// A new array is built, so a list returned earlier by DependsOn() does not change; for
			// example, [A] plus [B, C] gives [A, B, C], and duplicates are kept.
			List<Type> dependsOnTypes = new List<Type>(_dependsOnTypes);
			dependsOnTypes.AddRange(dependingOnTypes);
			_dependsOnTypes = dependsOnTypes.ToArray();
		}

		public IReadOnlyList<Type> DependsOn() => _dependsOnTypes;

		public override string ToString() => $"Object configuration for '{ConfiguredType.Name}'";
	}
}
