/*
 * Pairs a list of uint colour values with the per-object geometry entries.
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.WebViewer.Models.Geometry
{
	public sealed class GeometryData
	{
		internal GeometryData()
		{
		}
		
		/// <summary>
		/// Both lists are checked for null first and only then stored; empty lists pass.
		/// </summary>
		public GeometryData(IReadOnlyList<uint> colors, IReadOnlyList<GeometryDataPerObject> objects)
		{
			colors.IsNotNull(nameof(colors));
			objects.IsNotNull(nameof(objects));
			Colors = colors;
			Objects = objects;
		}

		public IReadOnlyList<uint> Colors { get; }
		
		public IReadOnlyList<GeometryDataPerObject> Objects { get; }
	}
}
