/*
 * Handles two-dimensional result objects in BimPlus conversion. On import they pass through
 * unchanged, and on export none are produced.
 */
using System.Collections.Generic;
using System.ComponentModel;

using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.Conversion.Implementation.Results
{
	public class BimPlusTwoDResultsConversionService : IBimPlusResultsConversionService
	{
		/// <inheritdoc />
		[Description("TODO, see https://tfs.example/tfs/Collection/ModelExchanger/_workitems/edit/2116")]
		public IReadOnlyList<IBimPlusObject> ConvertResults(IReadOnlyList<IBimPlusObject> bimPlusObjects, BimPlusResultsConversionFor conversionFor) {
			// Any other enum value, including one cast from an undefined number, throws
			// NotSupportedException.
			switch (conversionFor) {
				case BimPlusResultsConversionFor.Import:
					return bimPlusObjects;
				case BimPlusResultsConversionFor.Export:
					return new IBimPlusObject[0];
				default:
					throw new System.NotSupportedException();
			}
		}
	}
}
