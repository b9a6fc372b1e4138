// Stand-in for MvvmCross's registration-by-convention chain (package not served here):
// CreatableTypes().EndingWith(..)/Inherits<T>().AsInterfaces()/AsTypes().RegisterAsLazySingleton().
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.IoC
{
    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith) =>
            types.Where(x => x.Name.EndsWith(endingWith, StringComparison.Ordinal));

        public static IEnumerable<Type> Inherits<TBase>(this IEnumerable<Type> types) =>
            types.Where(x => typeof(TBase).IsAssignableFrom(x));

        /// <summary>
        /// Each type with the interfaces it implements as its service types.
        /// </summary>
        public static IEnumerable<KeyValuePair<Type, Type[]>> AsInterfaces(this IEnumerable<Type> types) =>
            types.Select(x => new KeyValuePair<Type, Type[]>(x, x.GetInterfaces()));

        /// <summary>
        /// Each type as its own service type.
        /// </summary>
        public static IEnumerable<KeyValuePair<Type, Type[]>> AsTypes(this IEnumerable<Type> types) =>
            types.Select(x => new KeyValuePair<Type, Type[]>(x, new[] { x }));

        public static void RegisterAsLazySingleton(this IEnumerable<KeyValuePair<Type, Type[]>> pairs)
        {
            foreach (var pair in pairs)
            {
                Mvx.IoCProvider.RegisterLazySingleton(pair.Key, pair.Key);
                foreach (var serviceType in pair.Value.Where(x => x != pair.Key))
                    Mvx.IoCProvider.RegisterLazySingleton(serviceType, pair.Key);
            }
        }
    }
}
