using System.Collections.Generic;
using AutoMapper;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.Excel.Conversion.Implementation.Resolvers.Services
{
  /// <summary>
  ///   An interface that retrieves coordinates within a member.
  /// </summary>
  public interface ICoordinateRetriever<out TCoordinate> where TCoordinate : ICoordinate
  {
    /// <summary>
    ///   Retrieves the coordinates within a member based on the provided <paramref name="nodeNames" />.
    /// </summary>
    /// <param name="context">The current resolution context.</param>
    /// <param name="data">The resolver data.</param>
    /// <param name="nodeNames">The names of the nodes for which to determine the coordinates.</param>
    /// <returns>A <see cref="IReadOnlyList{T}" /> containing the coordinates.</returns>
    IReadOnlyList<TCoordinate> Retrieve(ResolutionContext context, ResolverData data, IReadOnlyCollection<string> nodeNames);
  }
}
