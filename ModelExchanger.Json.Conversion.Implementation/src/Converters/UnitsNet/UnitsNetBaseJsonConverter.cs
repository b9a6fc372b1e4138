/*
 * Gives UnitsNet converters a shared JSON shape for quantities: an object with a "Unit" string of
 * the form "EnumType.Member" and a numeric "Value". ReadValueUnit extracts that pair from a token,
 * and ConvertValueUnit turns the pair into a quantity. ConvertIQuantity produces the pair from a
 * quantity.
 */
using System;
using GarveNor.CodeContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnitsNet;

namespace ModelExchanger.Json.Conversion.Implementation.Converters.UnitsNet
{
    public abstract class UnitsNetBaseJsonConverter<T> : JsonConverter<T>, IJsonConverter
    {
        protected ValueUnit ReadValueUnit(JToken jsonToken)
        {
            // Tokens with no child values, such as a bare number or an empty object, yield null.
            if (!jsonToken.HasValues)
                return null;

            // A non-empty token that is not an object, such as an array, makes this cast throw.
            JObject jObject = (JObject)jsonToken;
            var unitToken = jObject.GetValue("Unit", StringComparison.OrdinalIgnoreCase);
            var valueToken = jObject.GetValue("Value", StringComparison.OrdinalIgnoreCase);
            if (unitToken == null || valueToken == null)
                return null;

            var valueUnit = new ValueUnit
            {
                Unit = unitToken.Value<string>(),
                Value = valueToken.Value<double>()
            };
            return valueUnit;
        }

        protected IQuantity ConvertValueUnit(ValueUnit valueUnit)
        {
            if (valueUnit == null || string.IsNullOrWhiteSpace(valueUnit.Unit))
                return null;

            // The unit string must contain a dot. The part before it names an enum in
            // UnitsNet.Units, and the part after names its member. Example: "LengthUnit.Meter"
            // with Value 2.5 gives a Length of 2.5 meters.
            var enumType = valueUnit.Unit.Split('.')[0];
            var enumValue = valueUnit.Unit.Split('.')[1];
            var enumTypeWithAssemblyName = "UnitsNet.Units." + enumType + ",UnitsNet";
            var type = Type.GetType(enumTypeWithAssemblyName);
            if (type == null)
            {
                var unitsNetException = new UnitsNetException("Unable to find enum type.");
                unitsNetException.Data["type"] = enumTypeWithAssemblyName;
                throw unitsNetException;
            }
            var value = valueUnit.Value;
            // Enum.Parse matches the member name case-sensitively here and throws
            // ArgumentException for unknown names.
            var unit = (Enum)Enum.Parse(type, enumValue);
            return Quantity.From(value, unit);
        }

        protected ValueUnit ConvertIQuantity(IQuantity quantity)
        {
            ValueUnit unit = new ValueUnit
            {
                Value = (double)quantity.Value,
                Unit = $"{quantity.QuantityInfo.UnitType.Name}.{quantity.Unit}"
            };
            return unit;
        }

        protected sealed class ValueUnit
        {
            public string Unit { get; set; }

            public double Value { get; set; }
        }
    }
}
