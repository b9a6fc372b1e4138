using ModelExchanger.Shared.Models.Results;

namespace ModelExchanger.AnalysisDataModel.Results.ZeroD.Magnitudes
{
	/// <summary>
	/// Result magnitude in a point (0D).
	/// </summary>
	public interface IMagnitude0D : IMagnitude
	{
	}
}
