/*
 * Decorates another results conversion service for zero-dimensional results. It adds no handling
 * of its own and passes each call unchanged to the wrapped service.
 */
using System.Collections.Generic;
using System.ComponentModel;

using GarveNor.CodeContracts;

using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.Conversion.Implementation.Results
{
	public class BimPlusZeroDResultsConversionService : IBimPlusResultsConversionService
	{
		/// <summary>
		/// The wrapped service is required at construction, and its result is returned as this
		/// class's own.
		/// </summary>
		private readonly IBimPlusResultsConversionService decoratedResultsConversionService;

		public BimPlusZeroDResultsConversionService(IBimPlusResultsConversionService decoratedResultsConversionService) =>
			this.decoratedResultsConversionService = Guard.IsNotNull(decoratedResultsConversionService, nameof(decoratedResultsConversionService));

		/// <inheritdoc />
		[Description("TODO, see https://tfs.example/tfs/Collection/ModelExchanger/_workitems/edit/2115")]
		public IReadOnlyList<IBimPlusObject> ConvertResults(IReadOnlyList<IBimPlusObject> bimPlusObjects, BimPlusResultsConversionFor conversionFor) {
			// Arguments and result pass straight through, so behaviour for import and export comes
			// from the decorated service.
			return decoratedResultsConversionService.ConvertResults(bimPlusObjects, conversionFor);
		}
	}
}
