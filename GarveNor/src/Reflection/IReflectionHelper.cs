/*
 * Reflection helpers: resolve a property's PropertyInfo or name from a lambda such as x => x.Name,
 * and set a property by name on an object.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace GarveNor.Reflection
{
    public interface IReflectionHelper
    {
        PropertyInfo GetPropertyInfo<TSource, TProperty>(Expression<Func<TSource, TProperty>> propertyLambda);
        string GetPropertyName<TSource, TProperty>(Expression<Func<TSource, TProperty>> propertyLambda);
        void SetValue(object instance, string propertyName, object value);
    }
}
