/*
 * Reads a JSON array of one-dimensional results by passing each element to a Result1DConverter,
 * which picks the concrete result type from the element's discriminator property.
 */
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.Json.Conversion.Implementation.Converters.Shared;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;

namespace ModelExchanger.Json.Conversion.Implementation.Converters.Results
{
    public class Result1DCollectionConverter : ReadJsonForAncestorPropertyCollectionConverter<Result1DBase, Result1DTypes>, IContractItemResolver
    {
        public Result1DCollectionConverter() : base(new Result1DConverter())
        {
        }
    }
}
