/*
 * Wraps one GeometryThreeJs as the attribute payload of a per-object geometry entry.
 */
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.WebViewer.Models.Geometry
{
	public class AttributesGeometry
	{
		internal AttributesGeometry()
		{
		}
		
		/// <summary>
		/// geometry must be non-null.
		/// </summary>
		public AttributesGeometry(GeometryThreeJs geometry)
		{
			Geometry = geometry.IsNotNull(nameof(geometry));
		}
		
		public GeometryThreeJs Geometry { get; }
	}
}
