/*
 * Looks up the point connections named by a list of node names in the resolution context and
 * returns them as a list of curve coordinates.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters
{
	public class
		StructuralPointConnectionCoordinateRetriever : ICoordinateRetriever<StructuralPointConnection>
	{
		public IReadOnlyList<StructuralPointConnection> Retrieve(ResolutionContext context, CurveResolverData data,
			IReadOnlyCollection<string> nodeNames)
		{
			// Distinct drops connections that GetItemsFor yields more than once, and ToArray fixes
			// the result as the returned read-only list.
			return context.GetItemsFor<StructuralPointConnection>(nodeNames).Distinct().ToArray();
		}
	}
}
