/*
 * Finds point connections by node name through the resolution context and drops repeated entries,
 * so the curve resolver's single-match name lookup does not meet one twice.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using GarveNor.Extensions;

namespace ModelExchanger.Excel.Conversion.Implementation.Resolvers.Services
{
    public sealed class StructuralPointConnectionCoordinateRetriever : ICoordinateRetriever<StructuralPointConnection>
    {
        public IReadOnlyList<StructuralPointConnection> Retrieve(ResolutionContext context, ResolverData data, IReadOnlyCollection<string> nodeNames)
        {
            return context.GetItemsFor<StructuralPointConnection>(nodeNames).Distinct().ToArray();
        }
    }
}
