/*
 * Converts between analysis objects and platform objects in both directions through the shared
 * object mapper, and hands result objects to the results conversion service. Export sorts the
 * input, maps it, drops objects without an id and appends converted results. Import either
 * converts results first or, when results are skipped, removes curve reactions before mapping.
 */
using AutoMapper.Execution;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.BimPlus.Conversion.Implementation.Results;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Results;
using System;
using System.Collections.Generic;
using System.Linq;
namespace ModelExchanger.BimPlus.Conversion.Implementation
{
    public sealed class AnalysisModelMapper : IAnalysisModelMapper
    {
        private readonly IAnalysisModelReferenceSorter referenceSorter;
        private readonly IObjectMapper mapperWrapper;
        private readonly IBimPlusResultsConversionService bimPlusResultsConversionService;
        public AnalysisModelMapper(IObjectMapper mapperWrapper, IBimPlusResultsConversionService bimPlusResultsConversionService, IAnalysisModelReferenceSorter referenceSorter)
        {
            this.mapperWrapper = mapperWrapper.IsNotNull(nameof(mapperWrapper));
            this.bimPlusResultsConversionService = bimPlusResultsConversionService.IsNotNull(nameof(bimPlusResultsConversionService));
            this.referenceSorter = referenceSorter.IsNotNull(nameof(referenceSorter));
        }

        /// <summary>
        /// Resets the mapper's reference state before the first object so entries from an earlier
        /// list cannot carry over, then maps each input in order.
        /// </summary>
        private IReadOnlyList<TOutput> Map<TInput, TOutput>(IReadOnlyCollection<TInput> inputList)
            where TOutput : class
        {
            inputList.IsNotNull(nameof(inputList));
            mapperWrapper.ClearReferencesMap();
            // Null results and AutoMapper proxy instances (ProxyBase) are removed, so the output
            // can be shorter than the input.
            return inputList
                .Select(ao => mapperWrapper.Map<TOutput>(ao))
                .Where(mapped => mapped != null && !(mapped is ProxyBase))
                .ToArray();
        }
        public IReadOnlyList<IBimPlusObject> MapToBimPlusObjects(IReadOnlyCollection<IAnalysisObject> inputList, bool skipResults)
        {
            // The sorter's order is the order in which objects pass through the mapper's reference
            // state in the single mapping pass below.
            var sortedInputList = referenceSorter.Sort(inputList);
            // A map whose PreCondition does not hold (e.g. a support that is not in a node) maps no
            // member and leaves an object without id: such objects have no platform form.
            var outputList = Map<IAnalysisObject, IBimPlusObject>(sortedInputList).Where(mapped => mapped.Id != Guid.Empty).ToArray();

            // Left as an empty array when results are skipped, so only the mapped objects are
            // returned.
            IReadOnlyList<IBimPlusObject> resultsList = new IBimPlusObject[0];
            if (!skipResults)
            {
                resultsList = bimPlusResultsConversionService.ConvertResults(outputList, BimPlusResultsConversionFor.Export);
            }

            return outputList.Concat(resultsList).ToList();
        }

        public IReadOnlyList<IAnalysisObject> MapToAnalysisObjects(IReadOnlyCollection<IBimPlusObject> inputList, bool skipResults)
        {
            IReadOnlyList<IBimPlusObject> convertedInput;
            if (!skipResults)
            {
                convertedInput = bimPlusResultsConversionService.ConvertResults(inputList.ToList(), BimPlusResultsConversionFor.Import);
            }
            else
            {
                // With results skipped, curve reactions are dropped rather than mapped: for an
                // input of one member and one curve reaction, only the member reaches Map.
                convertedInput = inputList.Where(x => !(x is BimPlusStructuralCurveReaction)).ToList();
            }

            var result = Map<IBimPlusObject, IAnalysisObject>(convertedInput);
            return result;
        }
    }
}
