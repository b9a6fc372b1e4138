/*
 * Wraps a ThreeJs mesh under a property named ThreeJS.
 */
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.WebViewer.Models.Geometry
{
	public class GeometryThreeJs
	{
		internal GeometryThreeJs()
		{

		}

		/// <summary>
		/// threeJs must be non-null.
		/// </summary>
		public GeometryThreeJs(ThreeJs threeJs)
		{
			ThreeJS = threeJs.IsNotNull(nameof(threeJs));
		}

		public ThreeJs ThreeJS { get; }
	}
}
