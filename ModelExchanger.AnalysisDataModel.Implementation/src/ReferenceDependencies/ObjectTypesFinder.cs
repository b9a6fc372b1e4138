/*
 * Lists the concrete class types in the assembly that defines StructuralPointConnection that
 * implement the structural analysis object interface. Non-generic classes are added as they are. A
 * generic class is instead expanded into one closed type per concrete class in that assembly that
 * implements the first interface reported for its type parameter.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using ModelExchanger.AnalysisDataModel.StructuralElements;

    public class ObjectTypesFinder : IObjectTypesFinder
    {
        public IReadOnlyList<Type> GetAll()
        {
            var types = new List<Type>();
            var assembly = typeof(StructuralPointConnection).Assembly;
            var allTypes = assembly.GetTypes();
            var foundTypes = allTypes.Where(t => typeof(IStructuralAnalysisObject).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract);
            foreach (var foundType in foundTypes)
            {
                // Example: a generic class whose parameter's first interface is I, with two
                // concrete classes implementing I, adds two closed types and never the open
                // definition itself.
                if (foundType.IsGenericType)
                {
                    var p = foundType.GetGenericArguments();
                    // Only one type parameter can be filled from the candidate list, so two or
                    // more end the whole search with an exception.
                    if (p.Length > 1)
                    {
                        throw new NotSupportedException(
                            "StructuralAnalysisObjects with more than 1 generic type parameters are not supported.");
                    }
                    var implementedInterface = p[0].GetTypeInfo().ImplementedInterfaces.First();
                    var foundTypesForGenerics = allTypes.Where(t => implementedInterface.IsAssignableFrom(t) && t.IsClass && !t.IsAbstract);
                    foreach (var foundTypes1 in foundTypesForGenerics)
                    {
                        var typeArguments = new[] { foundTypes1 };
                        var type = foundType.MakeGenericType(typeArguments);
                        types.Add(type);
                    }
                    continue;
                }

                types.Add(foundType);
            }

            return types;
        }
    }
}
