using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.Shared.Implementation.Parsers
{
    /// <summary>
    /// Parser base class.
    /// </summary>
    public abstract class ParserBase
    {
        /// <summary>
        /// Parses string to length.
        /// </summary>
        /// <param name="source">Source string.</param>
        /// <param name="unitSystem">Unit system.</param>
        /// <returns>The parsed length.</returns>
        protected Length ParseStringToLengthMilimeters(string source, SystemOfUnits unitSystem)
        {
            double? value = source.ParseDoubleAsInvariant();
            // Every system other than Metric is read as inches; unparsable text becomes a zero
            // length.
            return unitSystem != SystemOfUnits.Metric
                ? Length.FromInches(value.GetValueOrDefault(0))
                : Length.FromMillimeters(value.GetValueOrDefault(0));
        }

        /// <summary>
        /// Parses string to pressure [KN/m²].
        /// </summary>
        /// <param name="source">Source string.</param>
        /// <returns>The parsed pressure.</returns>
        protected Pressure ParseStringToKilonewtonPerSquareMeter(string source)
        {
            // Unparsable text becomes 0 kN/m², so callers that must reject bad input check the
            // parse first.
            return new Pressure(source.ParseDoubleAsInvariant().GetValueOrDefault(), PressureUnit.KilonewtonPerSquareMeter);
        }
    }
}
