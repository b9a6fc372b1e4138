using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using GarveNor.CodeContracts;

namespace GarveNor.IOC
{
	/// <summary>
	/// Creates the one bootstrapper class of an assembly with its parameterless constructor on first
	/// request and hands back that same instance on every later request.
	/// </summary>
	public sealed class BootstrapperOrchestrator : IBootstrapperOrchestrator
	{
		// Lazy makes concurrent first requests for one assembly create a single bootstrapper.
		private readonly ConcurrentDictionary<Assembly, Lazy<IBootstrapper>> bootstrappers = new ConcurrentDictionary<Assembly, Lazy<IBootstrapper>>();

		public IBootstrapper GetBootstrapper(Assembly asm)
		{
			Guard.IsNotNull(asm, nameof(asm));

			return bootstrappers.GetOrAdd(asm, a => new Lazy<IBootstrapper>(() => CreateBootstrapper(a))).Value;
		}

		public IBootstrapper GetBootstrapper(string assemblyName)
		{
			Guard.IsNotNull(assemblyName, nameof(assemblyName));

			return GetBootstrapper(Assembly.Load(assemblyName));
		}

		private static IBootstrapper CreateBootstrapper(Assembly asm)
		{
			Type[] bootstrapperTypes = asm.GetTypes()
										  .Where(t => t.IsClass && !t.IsAbstract && typeof(IBootstrapper).IsAssignableFrom(t))
										  .ToArray();

			if (bootstrapperTypes.Length != 1)
				throw new InvalidOperationException($"Assembly {asm.GetName().Name} must hold exactly one bootstrapper class, but holds {bootstrapperTypes.Length}.");

			return (IBootstrapper)Activator.CreateInstance(bootstrapperTypes[0]);
		}
	}
}
