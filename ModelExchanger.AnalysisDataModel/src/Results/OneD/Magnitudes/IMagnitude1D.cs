using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Shared.Models.Results;

namespace ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes
{
	/// <summary>
	/// Result magnitude in a section of a 1D member.
	/// </summary>
	public interface IMagnitude1D : IMagnitude
	{
		/// <summary>
		/// Gets the kind of the magnitude (internal forces, deformation, reinforcement design).
		/// </summary>
		Magnitude1DType Magnitude1DType { get; }
	}
}
