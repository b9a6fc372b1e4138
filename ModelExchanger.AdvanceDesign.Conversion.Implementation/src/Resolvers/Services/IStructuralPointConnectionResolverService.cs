/*
 * Declares a resolver that takes AutoMapper's ResolutionContext and a list of Advance Design
 * coordinates, and returns a read-only list of structural point connections.
 */
using System.Collections.Generic;
using AutoMapper;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Resolvers.Services;

public interface IStructuralPointConnectionResolverService
{
    IReadOnlyList<StructuralPointConnection> Resolve(
        ResolutionContext context, IReadOnlyList<AdvanceDesignCoordinate> coordinates);
}
