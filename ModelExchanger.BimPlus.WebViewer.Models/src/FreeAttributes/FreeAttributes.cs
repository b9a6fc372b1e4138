/*
 * Wraps a list of flat key-value maps.
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.WebViewer.Models.FreeAttributes
{
	public class FreeAttributes
	{
		/// <summary>
		/// Leaves Attributes null.
		/// </summary>
		internal FreeAttributes()
		{
		}
		
		/// <summary>
		/// The list must be non-null; an empty list is accepted, and the entries themselves are not
		/// checked.
		/// </summary>
		public FreeAttributes(IReadOnlyList<IReadOnlyDictionary<string, object>> attributes)
		{
			Attributes = attributes.IsNotNull(nameof(attributes));
		}
		
		public IReadOnlyList<IReadOnlyDictionary<string, object>> Attributes { get; }
	}
}
