/*
 * Builds coordinates from the three parallel X, Y and Z arrays of the resolver data; the context
 * and node names are not used. All three arrays must be non-null, hold at least one item and have
 * equal lengths. Coordinate i is named (i + 1), so names run "1", "2", "3", and these are the
 * names the curve resolver falls back to when no node text is given.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Subtypes;
using GarveNor.CodeContracts;

namespace ModelExchanger.Excel.Conversion.Implementation.Resolvers.Services
{
    public sealed class CoordinateRetriever : ICoordinateRetriever<Coordinate>

    {
        public IReadOnlyList<Coordinate> Retrieve(ResolutionContext context, ResolverData data, IReadOnlyCollection<string> nodeNames)
        {
            data.IsNotNull(nameof(data));
            data.CoordinatesX.IsNotNull(nameof(data.CoordinatesX)).HasAtLeastNElements(1, nameof(data.CoordinatesX));
            data.CoordinatesY.IsNotNull(nameof(data.CoordinatesY)).HasAtLeastNElements(1, nameof(data.CoordinatesY));
            data.CoordinatesZ.IsNotNull(nameof(data.CoordinatesZ)).HasAtLeastNElements(1, nameof(data.CoordinatesZ));

            // For example, lengths of 3, 3 and 2 fail here.
            if (data.CoordinatesX.Length != data.CoordinatesY.Length || data.CoordinatesX.Length != data.CoordinatesZ.Length || data.CoordinatesY.Length != data.CoordinatesZ.Length)
            {
                throw new ArgumentException("Coordinate properties have not an equal number of items.");
            }

            var coordinates = new List<Coordinate>();

            for (var i = 0; i < data.CoordinatesX.Length; i++)
            {
                coordinates.Add(new Coordinate((i + 1).ToString(), data.CoordinatesX[i].Value, data.CoordinatesY[i].Value, data.CoordinatesZ[i].Value));
            }

            return coordinates;
        }
    }
}
