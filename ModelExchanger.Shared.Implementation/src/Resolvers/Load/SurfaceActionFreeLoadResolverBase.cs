using System.Globalization;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.Shared.Implementation.Resolvers.Load
{
    /// <summary>
    /// Surface action free load resolver base.
    /// </summary>
    public abstract class SurfaceActionFreeLoadResolverBase
    {

        /// <summary>
        /// Convert string to pressure.
        /// </summary>
        /// <param name="source">String to be converted.</param>
        /// <returns>Converted pressure.</returns>
        protected Pressure ReadDoubleStr(string source)
        {
            // Text that does not parse as an invariant-culture number becomes 0 kN/m² instead of
            // failing.
            return new Pressure(source.ParseDoubleAsInvariant().GetValueOrDefault(), PressureUnit.KilonewtonPerSquareMeter);
        }

        /// <summary>
        /// Converts pressure to string.
        /// </summary>
        /// <param name="value">Value to be converted.</param>
        /// <returns>Converted string.</returns>
        protected string GetLoadValue(Pressure value)
        {
            // Invariant culture keeps the decimal point as '.', matching the invariant parse on
            // the way back in.
            return value.KilonewtonsPerSquareMeter.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets node preposition.
        /// </summary>
        protected string NodePreposition => "C";
    }
}
