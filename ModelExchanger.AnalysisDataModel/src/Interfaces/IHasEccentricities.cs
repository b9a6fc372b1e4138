/*
 * Contract for types exposing two readable and writable UnitsNet lengths, EccentricityEz and
 * EccentricityEy.
 */
namespace ModelExchanger.AnalysisDataModel.Interfaces;

public interface IHasEccentricities {
    UnitsNet.Length EccentricityEz { get; set; }
    UnitsNet.Length EccentricityEy { get; set; }
}
