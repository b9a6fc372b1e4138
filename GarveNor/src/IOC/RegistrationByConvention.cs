/*
 * Scans assemblies for concrete, non-nested classes that are not open generics. Each class is
 * paired with its first interface, plus any later interface that is in the include set. All pairs
 * are collected across every assembly before filtering. Pairs are then dropped when their
 * interface is implemented more than once, is excluded or blacklisted, or when their class is
 * excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GarveNor.IOC
{
	public sealed class RegistrationByConvention
	{
		public IReadOnlyList<RegistrationDTO> GetAllRegistrationsByConvention(IReadOnlyCollection<Assembly> assembliesToScan,
																			  ISet<Type> implementationTypesToExclude = null,
																			  ISet<Type> interfaceTypesToExclude = null,
																			  bool debug = false,
																			  ISet<Type> interfaceTypesToInclude = null,
																			  ISet<Type> blackList = null)
		{
			List<RegistrationDTO> registrations = new List<RegistrationDTO>();

			// Null sets become empty so the Contains checks below need no null tests.
			if (implementationTypesToExclude == null)
				implementationTypesToExclude = new HashSet<Type>();

			if (interfaceTypesToExclude == null)
				interfaceTypesToExclude = new HashSet<Type>();

			// The black list leaves out more interfaces, like the exclude set.
			if (blackList != null)
				interfaceTypesToExclude = new HashSet<Type>(interfaceTypesToExclude.Union(blackList));

			foreach (Assembly assemblyToScan in assembliesToScan)
			{
				//get all the types that adhere to the convention and are eligible for IOC registration based on the above criteria and grab them
				Type[] typesToScan = assemblyToScan.GetTypes()
												   .Where(t => t.IsClass && !t.IsAbstract && (!t.ContainsGenericParameters || t.IsConstructedGenericType) && !t.IsNested)
												   .ToArray();
				// let's assign each to a registration
				List<RegistrationDTO> validRegistrations = new List<RegistrationDTO>(typesToScan.Count());

				foreach (var type in typesToScan)
				{
					// Which interface counts as the first depends on the order GetInterfaces
					// returns, including inherited interfaces.
					Type[] interfaces = type.GetInterfaces();

					if (interfaces.Length == 0)
					{
						Log(debug, $"Skipping {type} for DI registration because it implements no interfaces.");
						continue;
					}

					if (interfaces.Length > 1)
						Log(debug, $"Warning: {type} implements more than one interface. It will be registered for {interfaces[0]}");

					validRegistrations.Add(new RegistrationDTO(interfaces[0], type));

					// An interface in the include set is registered for the class too, even when it is not the first.
					foreach (Type includedInterface in interfaces.Skip(1).Where(i => interfaceTypesToInclude?.Contains(i) == true))
						validRegistrations.Add(new RegistrationDTO(includedInterface, type));
				}

				registrations.AddRange(validRegistrations);
			}

			var interfaceGroupReflections = registrations.GroupBy(x => x.InterfaceType);

			// Counted across all assemblies and before any exclusion is applied.
			HashSet<Type> multipleClasses = new HashSet<Type>(interfaceGroupReflections.Where(r => r.Count() > 1)
																					   .Select(r => r.Key));

			List<RegistrationDTO> successfulRegistrations = new List<RegistrationDTO>(registrations.Count);

			foreach (RegistrationDTO registration in registrations)
			{
				// Duplicates are judged before exclusions. For example, if classes X and Y both
				// implement IFoo and Y is excluded, X is still dropped, because IFoo had two
				// candidates.
				if (multipleClasses.Contains(registration.InterfaceType) || interfaceTypesToExclude.Contains(registration.InterfaceType) ||
					implementationTypesToExclude.Contains(registration.ImplementationType))
				{
					Log(debug, multipleClasses.Contains(registration.InterfaceType) ?
								   $"Skipping {registration.ImplementationType} for DI registration because it implements {registration.InterfaceType} which is implemented more than once." :
								   $"Skipping {registration.ImplementationType} for DI registration because it is in the excludes list.");

					continue;
				}

				Log(debug, $"Registering class {registration.ImplementationType} for interface {registration.InterfaceType}");
				successfulRegistrations.Add(registration);
			}

			return successfulRegistrations;
		}

		private void Log(bool enabled, string message)
		{
		}
	}
}
