using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Converts the objects of a model to another local coordinate system convention.
    /// </summary>
    public interface IAnalysisModelLocalCoordinateSystemTransformationService
    {
        void Transform(AnalysisModel target, LocalCoordinateSystem newLocalCoordinateSystem);
    }
}
