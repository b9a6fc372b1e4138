/*
 * Orders types so that every type marked with DependsOn comes after the types it lists. Unmarked
 * types enter the queue first. Dependencies that are not themselves marked input types count as
 * already met. Repeated passes then move marked types whose dependencies are all met into the
 * queue. A pass that moves none means a cycle, and the method throws.
 */
using GarveNor.Attributes;
using GarveNor.CodeContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GarveNor.Helpers
{
	[System.Obsolete("Please use the new fluent configuration configurator instead")]
	public class DependsOnAttributeHelper : IDependsOnAttributeHelper
	{
		public Queue<Type> GetTypeDependencyTree(IEnumerable<Type> types)
		{
			Guard.IsNotNull(types, nameof(types));

			// dont care if we get nothing
			if (!types.Any())
				return new Queue<Type>();

			// let's make sure that we don't get unneccessary duplication
			Type[] distinctTypes = types.Distinct()
										.ToArray();

			// check which don't have the attribute
			Type[] typesWithoutAttribute = distinctTypes.Where(x => x.GetCustomAttribute<DependsOnAttribute>() == null)
														.ToArray();

			// let's figure out our relations
			Dictionary<Type, Type[]> relationships = distinctTypes.Except(typesWithoutAttribute)
																  .ToDictionary(x => x, x => GetDependencyInformationFromType(x)
																	  .DependsOnTypes);

			// fill a list with all the dependencies that we need to validate
			List<Type> metadata = relationships.SelectMany(x => x.Value)
											   .Distinct()
											   .ToList();
			// remove all the ones that we can resolve
			foreach (KeyValuePair<Type, Type[]> item in relationships)
			{
				// After this loop, metadata holds only dependencies that are not marked input
				// types; those never wait on anything.
				if (metadata.Contains(item.Key))
					metadata.Remove(item.Key);
			}

			int length = relationships.Count;

			Queue<Type> queue = new Queue<Type>(typesWithoutAttribute);

			// Each pass must shrink the remaining set. For example, A depends on B and B depends
			// on A: the first pass keeps both, the count stays 2, and the method throws.
			while (length != 0)
			{
				relationships = ParseDependencies(relationships,
												  queue,
												  metadata);

				if (length == relationships.Count)
					throw new Exception("Type(s) decorated with DependsOn have cyclic dependencies. Please verify your model");

				length = relationships.Count;
			}

			return queue;
		}

		private Dictionary<Type, Type[]> ParseDependencies(Dictionary<Type, Type[]> data,
														   Queue<Type> queue,
														   List<Type> metadata)
		{
			Dictionary<Type, Type[]> tempData = new Dictionary<Type, Type[]>();

			foreach (KeyValuePair<Type, Type[]> item in data)
			{
				// queue.Contains sees types enqueued earlier in the same pass, so which types move
				// in one pass depends on dictionary order; a type with an empty list moves at
				// once.
				if ((item.Value.Length == 0) ||
					item.Value.All(x => queue.Contains(x) || metadata.Contains(x)))
				{
					queue.Enqueue(item.Key);
				}
				else
				{
					tempData.Add(item.Key, item.Value);
				}
			}

			return tempData;
		}

		public DependsOnAttribute GetDependencyInformationFromType(Type t)
		{
			Guard.IsNotNull(t, nameof(t));
			DependsOnAttribute dependOnAttribute = t.GetCustomAttribute<DependsOnAttribute>();

			// GetTypeDependencyTree only passes marked types here, so this throw is reached only
			// through direct calls.
			if (dependOnAttribute == null)
				throw new NotImplementedException("Type " + t.Name + " is not decorated with the DependsOn attribute");

			return dependOnAttribute;
		}
	}
}
