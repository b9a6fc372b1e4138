/*
 * Turns a BimPlus cross-section's semicolon-separated millimetre text into a list of lengths for
 * AutoMapper, reversing the join done by the other parameters converter.
 */
using System.Collections.Generic;
using System.Linq;

using AutoMapper;

using GarveNor.Extensions;

using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;

using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.BimPlus.Conversion.Implementation.Converters
{
	public class BimPlusStructuralCrossSectionParametersConverter : IValueResolver<BimPlusStructuralCrossSection, StructuralCrossSection, IReadOnlyList<Length>>
	{
		private Length ReadDoubleStr(string source)
		{
			// If parsing gives null, the entry becomes 0 mm, so it keeps its place in the list.
			return new Length(source.ParseDoubleAsInvariant() ?? 0, LengthUnit.Millimeter);
		}

		public IReadOnlyList<Length> Resolve(BimPlusStructuralCrossSection source, StructuralCrossSection destination, IReadOnlyList<Length> destMember, ResolutionContext context) {
			// A null source or blank text yields an empty list, not null.
			if (source is null || string.IsNullOrWhiteSpace(source.ParametersMm)) {
				return new Length[0];
			}

			// Split keeps empty segments, so "10;;20" gives three entries, and the middle one is
			// read like the rest.
			return source.ParametersMm.Split(';')
				.Select(ReadDoubleStr)
				.ToList();
		}
	}
}
