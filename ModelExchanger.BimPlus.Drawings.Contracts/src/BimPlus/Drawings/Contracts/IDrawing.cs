/*
 * Turns a TParam parameter object into a Polyeder; TParam is contravariant.
 */
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.Drawings.Contracts
{
	public interface IDrawing<in TParam> where TParam : IDrawingParameters
	{
		Polyeder Draw(TParam parameters);
	}
}
