/*
 * Rebuilds each length by writing it as invariant-culture text and parsing that text back into a
 * Length.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GarveNor.Extensions;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers.Parameters
{
    public sealed class StructuralCrossSectionParametersMapper: IStructuralCrossSectionParametersMapper
    {
        public IReadOnlyList<Length> MapParameters(IReadOnlyList<Length> original)
        {
            // Count and order match the input, and an empty list gives an empty list; the unit
            // abbreviation is parsed with the same invariant culture, so each length keeps its
            // unit.
            return original
                .Select(parameter => $"{parameter.Value.ToFormattedInvariantCultureString()} {Length.GetAbbreviation(parameter.Unit, CultureInfo.InvariantCulture)}")
                //e.g. 4.4 cm
                .Select(stringyfied => Length.Parse(stringyfied, CultureInfo.InvariantCulture))
                .ToList();
        }
    }
}
