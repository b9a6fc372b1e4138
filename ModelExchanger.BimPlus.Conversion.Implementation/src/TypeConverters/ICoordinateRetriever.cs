/*
 * Declares a covariant retriever that turns an AutoMapper resolution context, curve data and node
 * names into a read-only coordinate list.
 */
using System.Collections.Generic;
using AutoMapper;
using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters
{
    public interface ICoordinateRetriever<out TCoordinate> where TCoordinate : ICoordinate
    {
        IReadOnlyList<TCoordinate> Retrieve(ResolutionContext context, CurveResolverData data, IReadOnlyCollection<string> nodeNames);
    }
}
