using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Sets the area of objects from their edges.
    /// </summary>
    public interface IAreaCalculationService
    {
        void CalculateAreas(AnalysisModel model, CalculationControl calculationControl = CalculationControl.Undefined);

        void CalculateArea(IHasArea objectWithArea, CalculationControl calculationControl = CalculationControl.Undefined);
    }
}
