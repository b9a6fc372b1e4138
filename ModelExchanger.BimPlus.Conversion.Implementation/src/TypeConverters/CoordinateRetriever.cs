/*
 * Builds node coordinates from three semicolon-separated strings of X, Y and Z values, ignoring
 * the resolution context and any requested node names. Values are parsed with the invariant
 * culture and read as meters. Nodes are named by their 1-based position, so callers without node
 * names can refer to them as "1", "2" and so on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AutoMapper;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters
{
    public class CoordinateRetriever : ICoordinateRetriever<Coordinate>
    {
        public IReadOnlyList<Coordinate> Retrieve(ResolutionContext context, CurveResolverData data, IReadOnlyCollection<string> nodeNames)
        {
            Guard.IsNotNull(data, nameof(data));
            Guard.IsNotNullOrWhiteSpace(data.CoordinatesX, nameof(data.CoordinatesX));
            Guard.IsNotNullOrWhiteSpace(data.CoordinatesY, nameof(data.CoordinatesY));
            Guard.IsNotNullOrWhiteSpace(data.CoordinatesZ, nameof(data.CoordinatesZ));

            var coordinatesX = ToDoubles(data.CoordinatesX);
            var coordinatesY = ToDoubles(data.CoordinatesY);
            var coordinatesZ = ToDoubles(data.CoordinatesZ);

            // Every axis must list the same number of values; for example, X "0;5", Y "0;0", Z
            // "0;0" gives node "1" at the origin and node "2" at 5 m on X.
            if (coordinatesX.Length != coordinatesY.Length || coordinatesX.Length != coordinatesZ.Length)
            {
                throw new ArgumentException("Coordinate properties have not an equal number of items.");
            }

            var coordinates = new List<Coordinate>();
            for (var i = 0; i < coordinatesX.Length; i++)
            {
                coordinates.Add(new Coordinate((i + 1).ToString(),
                    Length.FromMeters(coordinatesX[i]),
                    Length.FromMeters(coordinatesY[i]),
                    Length.FromMeters(coordinatesZ[i])));
            }

            return coordinates;
        }

        private static double[] ToDoubles(string coordinates)
        {
            // An empty item, such as one left by a trailing ';', fails double.Parse with a
            // FormatException.
            return coordinates.Split(';').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }
    }
}
