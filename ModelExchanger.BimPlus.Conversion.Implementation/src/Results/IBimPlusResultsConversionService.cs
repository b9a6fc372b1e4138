/*
 * Declares a results conversion over BimPlus objects that returns a read-only list, with the
 * Export or Import enum value selecting the direction.
 */
using System.Collections.Generic;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.Conversion.Implementation.Results
{
    public enum BimPlusResultsConversionFor
    {
        Export,
        Import
    }
    public interface IBimPlusResultsConversionService
    {
        IReadOnlyList<IBimPlusObject> ConvertResults(IReadOnlyList<IBimPlusObject> bimPlusObjects, BimPlusResultsConversionFor conversionFor);
    }
}
