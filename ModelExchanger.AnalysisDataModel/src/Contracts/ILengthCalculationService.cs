/*
 * Declares how lengths are computed, either across a whole model or for one object that has a
 * length, each with an optional calculation control.
 */
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Sets the length of objects from their curves.
    /// </summary>
    public interface ILengthCalculationService
    {
        /// <summary>
        /// Omitting calculationControl passes CalculationControl.Undefined.
        /// </summary>
        void CalculateLengths(AnalysisModel model, CalculationControl calculationControl = CalculationControl.Undefined);

        /// <summary>
        /// Takes the object alone, without a model.
        /// </summary>
        void CalculateLength(IHasLength objectWithLength, CalculationControl calculationControl = CalculationControl.Undefined);
    }
}
