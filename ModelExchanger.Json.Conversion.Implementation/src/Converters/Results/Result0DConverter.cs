/*
 * Reads zero-dimensional results, choosing the concrete type from the "ResultType" discriminator
 * run through ToCamelCase. Node displacement is the only type handled; it is also the fallback
 * when the discriminator is missing or unparsable, or when the JSON is null.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Results.ZeroD;
using ModelExchanger.AnalysisDataModel.Results.ZeroD.Magnitudes;
using ModelExchanger.Json.Conversion.Implementation.Converters.Shared;
using GarveNor.Extensions;
using System;

namespace ModelExchanger.Json.Conversion.Implementation.Converters.Results
{
    public class Result0DConverter : ReadJsonForAncestorPropertyConverter<Result0DBase, Result0DTypes>
    {
        public Result0DConverter() : base("ResultType".ToCamelCase(), Result0DTypes.DisplacementInNodes)
        {

        }

        /// <summary>
        /// Each call returns a new instance, which the base class then populates from the JSON.
        /// </summary>
        protected override Result0DBase CreateDefaultItem()
        {
            var instance = new DisplacementInNodes0D("Beam", "Load", LoadGroup.Characteristic, CoordinateSystem.Local,
                new DisplacementMagnitude0D());
            return instance;
        }

        /// <summary>
        /// Any enum value other than DisplacementInNodes throws NotImplementedException.
        /// </summary>
        protected override Result0DBase CreateValueForEnum(Result0DTypes valueEnum)
        {
            switch (valueEnum)
            {
                case Result0DTypes.DisplacementInNodes:
                    return CreateDefaultItem();
            }

            throw new NotImplementedException();
        }
    }
}
