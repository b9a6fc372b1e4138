/*
 * Metadata carrying a colour id and a constant FormatVersion of "3".
 */
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.WebViewer.Models.Geometry
{
	public class ThreeJsMetadata
	{

		/// <summary>
		/// colorId is stored as given, with no range check.
		/// </summary>
		public ThreeJsMetadata(int colorId)
		{
			ColorId = colorId;
		}

		public string FormatVersion => "3";
		public int ColorId { get; }
	}
}
