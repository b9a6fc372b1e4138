using System;
using System.Linq.Expressions;
using System.Reflection;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Extensions;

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

		protected ObjectPropertyConfiguration(Expression<Func<TObject, TValue>> propertyToConfigure, TConfiguration configuration)
		{
			Guard.IsNotNull(propertyToConfigure, nameof(propertyToConfigure));
			objectConfiguration = Guard.IsNotNull(configuration, nameof(configuration));

			// A conversion to TValue (e.g. boxing to object) wraps the member access.
			var body = propertyToConfigure.Body is UnaryExpression unary ? unary.Operand : propertyToConfigure.Body;
			propertyInfo = (body as MemberExpression)?.Member as PropertyInfo
				?? throw new FluentConfigurationException($"Expression '{propertyToConfigure}' does not select a property of {typeof(TObject).Name}.");
			PropertyExpression = propertyToConfigure.GetExpressionPathAsString();
		}

		public Type PropertyType => propertyInfo.PropertyType;
		public string PropertyName => propertyInfo.Name;
		public string PropertyExpression { get; }

		public object GetPropertyValue(object instance)
		{
			return propertyInfo.GetValue(Guard.IsOfType<TObject>(instance, nameof(instance)));
		}

		public virtual void SetPropertyValue(object instance, object value)
		{
			propertyInfo.SetValue(Guard.IsOfType<TObject>(instance, nameof(instance)), value);
		}

		public override bool Equals(object obj)
		{
			return obj is ObjectPropertyConfiguration<TObject, TValue, TConfiguration> other
				   && PropertyExpression == other.PropertyExpression;
		}

		public override int GetHashCode() => PropertyExpression.GetHashCode();
	}
}
