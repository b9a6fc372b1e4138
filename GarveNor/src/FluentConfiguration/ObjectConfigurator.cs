using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;

namespace GarveNor.FluentConfiguration
{
	/// <summary>
	/// Serves the given configurations by configured type and orders the types so that each comes
	/// after the types its configuration depends on.
	/// </summary>
	public abstract class ObjectConfigurator<T> : IObjectConfigurator<T> where T : IObjectConfiguration<IObjectPropertyConfiguration>
	{
		protected readonly IReadOnlyList<T> Configurations;
		private readonly Dictionary<Type, T> _configurationsByType;

		protected ObjectConfigurator(IReadOnlyList<T> configurations)
		{
			Configurations = Guard.IsNotNull(configurations, nameof(configurations));
			// ToDictionary throws when two configurations are given for one type.
			_configurationsByType = configurations.ToDictionary(x => x.ConfiguredType, x => x);
		}

		public T GetConfiguration(Type t)
		{
			Guard.IsNotNull(t, nameof(t));

			if (!_configurationsByType.TryGetValue(t, out T configuration))
			{
				throw new ArgumentException($"No configuration has been registered for type {t.Name}", nameof(t));
			}

			return configuration;
		}

		public IReadOnlyList<Type> GetConfiguredTypes() => Configurations.Select(x => x.ConfiguredType).ToArray();

		public bool HasConfigurationFor(Type t) => t != null && _configurationsByType.ContainsKey(t);

		/// <summary>
		/// Each pass queues, in configuration order, the types whose dependencies are queued. A
		/// dependency on a type that is not configured counts as met.
		/// </summary>
		public Queue<Type> GetTypeDependencyTree()
		{
			var queue = new Queue<Type>();
			var waiting = Configurations.ToList();

			while (waiting.Count > 0)
			{
				var stillWaiting = new List<T>();
				foreach (var configuration in waiting)
				{
					// A type is placed once all its configured dependencies are queued; types placed
					// earlier in the same pass also count.
					var dependsOn = configuration.DependsOn() ?? Array.Empty<Type>();
					if (dependsOn.All(x => x == configuration.ConfiguredType || !_configurationsByType.ContainsKey(x) || queue.Contains(x)))
					{
						queue.Enqueue(configuration.ConfiguredType);
					}
					else
					{
						stillWaiting.Add(configuration);
					}
				}

				// A pass that places nothing means the rest all wait on each other.
				if (stillWaiting.Count == waiting.Count)
				{
					throw new FluentConfigurationException(
						"Configured types have cyclic dependencies: " + string.Join(", ", waiting.Select(x => x.ConfiguredType.Name)));
				}

				waiting = stillWaiting;
			}

			return queue;
		}
	}
}
