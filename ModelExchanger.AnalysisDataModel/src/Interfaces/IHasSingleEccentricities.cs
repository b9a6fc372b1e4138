using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Offsets of the member axis in the local y and z directions, given as lengths.
    /// </summary>
    public interface IHasSingleEccentricities
    {
        /// <summary>
        /// Eccentricity e3.
        /// </summary>
        Length EccentricityEz { get; set; }

        /// <summary>
        /// Eccentricity e2.
        /// </summary>
        Length EccentricityEy { get; set; }
    }
}
