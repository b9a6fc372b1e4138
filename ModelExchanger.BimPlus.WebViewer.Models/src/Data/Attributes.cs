/*
 * Holds attribute values as two-level read-only dictionaries, where each outer string key maps to
 * an inner key-value map.
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.WebViewer.Models.Data
{
	public sealed class Attributes
	{
		/// <summary>
		/// Leaves Others and Location null, skipping the check that the public constructor applies.
		/// </summary>
		internal Attributes()
		{
		}
		
		/// <summary>
		/// Others must be non-null; Location is optional and stays null when omitted.
		/// </summary>
		public Attributes(IReadOnlyDictionary<string, IReadOnlyDictionary<string, object>> others, IReadOnlyDictionary<string, IReadOnlyDictionary<string, object>> location = null)
		{
			Others = others.IsNotNull(nameof(others));
			Location = location;
		}
		
		public IReadOnlyDictionary<string, IReadOnlyDictionary<string, object>> Others { get; }

		public IReadOnlyDictionary<string, IReadOnlyDictionary<string, object>> Location { get; }
	}
}
