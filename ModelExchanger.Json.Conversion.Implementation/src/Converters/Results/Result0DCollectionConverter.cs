/*
 * Reads a JSON array of zero-dimensional results by passing each element to a Result0DConverter,
 * which picks the concrete result type from the element's discriminator property.
 */
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Results.ZeroD;
using ModelExchanger.Json.Conversion.Implementation.Converters.Shared;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;

namespace ModelExchanger.Json.Conversion.Implementation.Converters.Results
{
    public class Result0DCollectionConverter : ReadJsonForAncestorPropertyCollectionConverter<Result0DBase, Result0DTypes>, IContractItemResolver
    {
        public Result0DCollectionConverter() : base(new Result0DConverter())
        {
        }
    }
}
