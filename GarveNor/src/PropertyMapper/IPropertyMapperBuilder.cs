using System;
using System.Collections.Generic;

namespace GarveNor.PropertyMapper
{
	/// <summary>
	/// An interface to determine with wich action the output (<typeparamref name="TOutput"/>) of the
	/// interface can act on.
	/// </summary>
	/// <typeparam name="TOutput"></typeparam>
	public interface IPropertyMapperBuilder<out TOutput>
	{
		/// <summary>
		/// Executes the actions. Setting of the output property shall be done in the delegated action.
		/// </summary>
		void MapToActions(object model, Action<object, TOutput> action);
	}

	/// <summary>
	/// An interface to determine with wich action the output (<typeparamref name="TOutput"/>) of the
	/// interface can act on. Views, Delegates or any objects of your choice are kept in the non-persistent
	/// <see cref="IPropertyMapperBuilder{TOutput}"/>, so the builder can be re-used while the
	/// providers of the model and output may vary.
	/// </summary>
	/// <typeparam name="TOutput"></typeparam>
	public interface IPropertyMapperBuilder<in TModel, TOutput> : IPropertyMapperBuilder<TOutput>
	{
		/// <summary>
		/// Executes the delegated actions, depending on the properties in the model.
		/// </summary>
		void MapToActions(TModel model, Action<object, TOutput> action);

		/// <summary>
		/// Retrieves a dictionary mapping for each viewable item.
		/// </summary>
		IReadOnlyDictionary<TOutput, object> MapToDictionary(TModel model);
	}
}
