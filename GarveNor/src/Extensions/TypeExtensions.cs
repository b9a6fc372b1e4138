using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using GarveNor.CodeContracts;

namespace GarveNor.Extensions
{
  public static class TypeExtensions
  {
    /// <summary>
    /// Returns the first public property that carries a T attribute, inherited attributes included.
    /// </summary>
    public static PropertyInfo GetPropertyForCustomAttributes<T>(this Type typeForJob) where T:Attribute
    {
      if (typeForJob == null)
      {
        return null;
      }

      var properties = typeForJob.GetProperties();
      foreach (var property in properties)
      {
        var allAttributes = property.GetCustomAttributes(true);
        foreach (var customAttribute in allAttributes)
        {
          if (customAttribute is T asT)
          {
            return property;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Gives the element type of an array, an IEnumerable&lt;T&gt;, or a type that implements
    /// IEnumerable&lt;T&gt;.
    /// </summary>
    public static Type GetElementTypeOfCollection(this Type instanceType)
    {
      Guard.IsCollectionType(instanceType, nameof(instanceType));

      //handles "System.Array" which the next query does not account for
      if (instanceType.IsArray) return instanceType.GetElementType();

      //handles "System.Collections.Generic.IEnumerable`1[System.Int32]"
      if (instanceType.IsConstructedGenericType && instanceType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>)) return instanceType.GetGenericArguments()[0];

      //if we only know it is a `System.Collections.IEnumerable` then all we can return is the object type for the values.
      if (instanceType == typeof(System.Collections.IEnumerable)) return typeof(object);

      //get the correct IEnumerable<T> of the type so we can figure out the generic type it takes
      var enumerableInterface = instanceType.GetInterface("IEnumerable`1");

      if (enumerableInterface == null)
        throw new ArgumentException($"Type {instanceType.Name} does not use IEnumerable<T>", nameof(instanceType));

      var typeOfInterfaceArg = enumerableInterface.GetGenericArguments()[0];
      return typeOfInterfaceArg;
    }

    /// <summary>
    /// Finds the first non-public instance field whose type enumerates the same element type as
    /// instanceType itself.
    /// </summary>
    public static FieldInfo FindPrivateBackingFieldOfIEnumerable(this Type instanceType)
    {
      var ienumerableGenericArgType = instanceType.GetElementTypeOfCollection();

      //reflect down in to the dto, finding the backing field of the same collection type as the sub command
      var backingFieldOfSubcommand = instanceType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => (x.FieldType.GetInterface("IEnumerable`1") != null && x.FieldType.GetInterface("IEnumerable`1").GetGenericArguments()[0] == ienumerableGenericArgType) || (x.FieldType.IsConstructedGenericType && x.FieldType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>) && x.FieldType.GetGenericArguments()[0] == ienumerableGenericArgType));

      if (backingFieldOfSubcommand == null)
        throw new ArgumentException($"Type '{instanceType}' does not have a private backing field for its IEnumerable implementation");

      return backingFieldOfSubcommand;
    }

    /// <summary>
    /// Gets the type name of the type without the generics.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns></returns>
    public static string GetTypeNameWithoutGenerics(this Type type)
    {
      var index = type.Name.IndexOf(value: '`');
      if (index != -1)
      {
        return type.Name.Substring(0, index);
      }
      return type.Name;
    }

    /// <summary>
    /// Casts the specified data to the type and returns an object back.
    /// In the event that the conversion can't happen, an exception will be thrown when dynamically invoked.
    /// </summary>
    /// <param name="type">The type to cast the data to.</param>
    /// <param name="data">The data.</param>
    /// <returns></returns>
    public static object Cast(this Type type, object data)
    {
      Guard.IsNotNull(data, nameof(data));

      var dataParam = Expression.Parameter(typeof(object), "data");


      //the first cast is to cast the object to the type of the concreted object
      //the second cast is to cast it to the destination type, this is a trick to be able to cast properly for unboxing
      var castExpression = Expression.Block
      (
          Expression.Convert(Expression.Convert(dataParam, data.GetType()), type)
      );

      var delegated = Expression.Lambda(castExpression, dataParam).Compile();
      return delegated.DynamicInvoke(data);
    }
  }
}
