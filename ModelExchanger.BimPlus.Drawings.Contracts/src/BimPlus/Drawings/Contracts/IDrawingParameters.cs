namespace ModelExchanger.BimPlus.Drawings.Contracts
{
	/// <summary>
	/// Marker for the parameter classes a drawer takes (see <see cref="IDrawing{TParam}"/>).
	/// </summary>
	public interface IDrawingParameters
	{
	}
}
