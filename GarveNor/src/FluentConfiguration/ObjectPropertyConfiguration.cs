using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Extensions;
using Newtonsoft.Json.Linq;

namespace GarveNor.FluentConfiguration
{
	/// <summary>
	/// Configuration of one property, given as a member access such as x =&gt; x.Name, of a
	/// configured type. Two configurations are equal when they configure the same property.
	/// </summary>
	public abstract class ObjectPropertyConfiguration<TObject, TValue, TConfiguration> : IObjectPropertyConfiguration
		where TObject : class
	{
		protected readonly PropertyInfo propertyInfo;
		protected readonly TConfiguration objectConfiguration;

		/// <summary>
		/// The properties leading to the configured one, outermost first (x =&gt; x.Material.Name:
		/// Material); empty for a property of the object itself.
		/// </summary>
		private readonly PropertyInfo[] ownerPath;

		protected ObjectPropertyConfiguration(Expression<Func<TObject, TValue>> propertyToConfigure, TConfiguration configuration)
		{
			Guard.IsNotNull(propertyToConfigure, nameof(propertyToConfigure));
			objectConfiguration = Guard.IsNotNull(configuration, nameof(configuration));

			// A conversion to TValue (e.g. boxing to object) wraps the member access.
			var body = propertyToConfigure.Body is UnaryExpression unary ? unary.Operand : propertyToConfigure.Body;
			propertyInfo = (body as MemberExpression)?.Member as PropertyInfo
				?? throw new FluentConfigurationException($"Expression '{propertyToConfigure}' does not select a property of {typeof(TObject).Name}.");
			PropertyExpression = propertyToConfigure.GetExpressionPathAsString();
			ownerPath = GetOwnerPath(((MemberExpression)body).Expression);
		}

		public Type PropertyType => propertyInfo.PropertyType;
		public string PropertyName => propertyInfo.Name;
		public string PropertyExpression { get; }

		/// <summary>
		/// Null when an object on the way to a nested property is null.
		/// </summary>
		public object GetPropertyValue(object instance)
		{
			var owner = GetOwner(Guard.IsOfType<TObject>(instance, nameof(instance)));
			return owner == null ? null : propertyInfo.GetValue(owner);
		}

		/// <summary>
		/// Does nothing when an object on the way to a nested property is null. A value of another
		/// type (read from JSON: a text for a Guid or an enum, a whole number for a double) is
		/// converted to the property's type.
		/// </summary>
		public virtual void SetPropertyValue(object instance, object value)
		{
			var owner = GetOwner(Guard.IsOfType<TObject>(instance, nameof(instance)));
			if (value != null && !propertyInfo.PropertyType.IsInstanceOfType(value))
				value = JToken.FromObject(value).ToObject(propertyInfo.PropertyType);
			if (owner != null)
				propertyInfo.SetValue(owner, value);
		}

		private object GetOwner(object instance)
		{
			foreach (var property in ownerPath)
				instance = instance == null ? null : property.GetValue(instance);
			return instance;
		}

		private static PropertyInfo[] GetOwnerPath(Expression expression)
		{
			return expression is MemberExpression member && member.Member is PropertyInfo property
				? GetOwnerPath(member.Expression).Append(property).ToArray()
				: Array.Empty<PropertyInfo>();
		}

		public override bool Equals(object obj)
		{
			return obj is ObjectPropertyConfiguration<TObject, TValue, TConfiguration> other
				   && PropertyExpression == other.PropertyExpression;
		}

		public override int GetHashCode() => PropertyExpression.GetHashCode();
	}
}
