using System;

namespace GarveNor.PropertyMapper
{
	/// <summary>
	/// An interface for getting the property mapper builders.
	/// </summary>
	public interface IPropertyMapperBuilderFactory
	{
		/// <summary>
		/// Returns the builder, that maps model properties to an output. The output specifies the property from the model.
		/// </summary>
		IPropertyMapperBuilder<TModel, TOutput> GetPropertyMapperBuilder<TModel, TOutput>();

		/// <summary>
		/// Returns the builder, that maps model properties to an output. The output specifies the property from the model.
		/// </summary>
		object GetPropertyMapperBuilder(Type typeModel, Type typeOutput);
	}
}
