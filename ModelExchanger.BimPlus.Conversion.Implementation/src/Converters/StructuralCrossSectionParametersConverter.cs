/*
 * Writes an analysis cross-section's parameter lengths as one semicolon-separated string of
 * millimetre values, the text the BimPlus converter splits back into lengths.
 */
using System.Linq;

using AutoMapper;

using GarveNor.Extensions;

using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;

namespace ModelExchanger.BimPlus.Conversion.Implementation.Converters
{
	public sealed class StructuralCrossSectionParametersConverter : IValueResolver<IStructuralCrossSectionWithParameters, BimPlusStructuralCrossSection, string>
	{
		public string Resolve(IStructuralCrossSectionWithParameters source, BimPlusStructuralCrossSection destination, string destMember, ResolutionContext context) {
			// A missing list and an empty list both give null, never an empty string.
			if (source.Parameters == null) {
				return null;
			}

			if (source.Parameters.Count == 0) {
				return null;
			}

			// Each length is first converted to millimetres, so 0.1 m and 25 mm give the values
			// 100 and 25, joined by ';'.
			var parameters = source.Parameters
				.Select(obj => obj.Millimeters.ToFormattedInvariantCultureString(null))
				.ToArray();

			return string.Join(";", parameters);
		}
	}
}
