/*
 * Defines a contract that joins the analysis-object, name and id interfaces and adds settable
 * member name, load group, load type name and coordinate system properties.
 */
using GarveNor;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IResultsAnalysisObject : IAnalysisObject, IHasName, IHasId
    {
        string MemberName { get; set; }
        LoadGroup LoadGroup { get; set; }
        string LoadTypeName { get; set; }
        CoordinateSystem CoordinateSystem { get; set; }
    }
}
