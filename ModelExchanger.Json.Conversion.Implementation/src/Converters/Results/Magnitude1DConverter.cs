/*
 * Reads one-dimensional result magnitudes whose concrete type is chosen by an enum-valued property
 * in the JSON. The base class parses that property, calls CreateValueForEnum to get the instance
 * and then populates it. When the property is missing or the JSON is null, the deformation
 * magnitude from CreateDefaultItem is used.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;
using ModelExchanger.AnalysisDataModel.Results.ZeroD.Magnitudes;
using ModelExchanger.Json.Conversion.Implementation.Converters.Shared;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;
using ModelExchanger.Shared.Models.Results;
using GarveNor.Extensions;
using System;

namespace ModelExchanger.Json.Conversion.Implementation.Converters.Results
{
    public class Magnitude1DConverter : ReadJsonForAncestorPropertyConverter<IMagnitude, Magnitude1DType>, IContractItemResolver
    {
        public Magnitude1DConverter() : base(nameof(Magnitude1DType).ToCamelCase(), Magnitude1DType.Deformation)
        {
        }

        /// <summary>
        /// Zero-dimensional magnitudes also implement IMagnitude, so they are excluded explicitly
        /// and this converter does not claim them.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return typeof(IMagnitude).IsAssignableFrom(objectType) && !typeof(IMagnitude0D).IsAssignableFrom(objectType);
        }

        protected override IMagnitude CreateDefaultItem()
        {
            var instance = new DeformationMagnitude1D();
            return instance;
        }

        /// <summary>
        /// A value that parses but has no case here throws NotImplementedException. For example,
        /// the numeric string "7" parses to 7 even when no member has that value.
        /// </summary>
        protected override IMagnitude CreateValueForEnum(Magnitude1DType valueEnum)
        {
            switch (valueEnum)
            {
                case Magnitude1DType.Deformation:
                    return CreateDefaultItem();
                case Magnitude1DType.InternalForces:
                      return new InternalForcesMagnitude1D();
                case Magnitude1DType.ReinforcementDesign:
                    return new ReinforcementDesignMagnitude1D();
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
