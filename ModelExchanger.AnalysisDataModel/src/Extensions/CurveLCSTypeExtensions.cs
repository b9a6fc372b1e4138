using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.AnalysisDataModel.Extensions
{
	/// <summary>
	/// Methods for the LCS type.
	/// </summary>
	public static class CurveLCSTypeExtensions
	{
		/// <summary>
		/// Returns true if a LCS is a general coordinate system.
		/// </summary>
		/// <param name="lcsType">LCS type to check if it is general one.</param>
		/// <returns>True if LCS is a general coordinate system.</returns>
		public static bool IsGeneral(this CurveLCSType lcsType)
		{
			// Default and FromUCS both count as general; every other LCS type returns false.
			return lcsType == CurveLCSType.Default || lcsType == CurveLCSType.FromUCS;
		}
	}
}
