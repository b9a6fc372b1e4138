/*
 * Builds a surface free load from its text form. A uniform distribution reads the whole text as
 * one pressure in kN/m². The directional distributions number the flattened curve coordinates from
 * 1, run the supplied parser over the text and place each parsed pressure at the coordinate with
 * that number. The distribution decides how many leading items are used: two for DirectionX or
 * DirectionY, three for DirectionXY.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using ModelExchanger.Shared.Models.Enums;
using UnitsNet;

namespace ModelExchanger.Shared.Implementation.Resolvers.Load
{
    /// <summary>
    /// Converts string to surface action free load.
    /// </summary>
    public class StringToSurfaceActionFreeLoadResolverShared : SurfaceActionFreeLoadResolverBase
    {

        /// <summary>
        /// Converts string to surface action free load.
        /// </summary>
        /// <param name="loadExcel">Load to be converted.</param>
        /// <param name="curves">Curves.</param>
        /// <param name="distribution">Distribution.</param>
        /// <param name="loadParser">Load parser.</param>
        /// <returns>Converted load.</returns>
        public IStructuralSurfaceActionFreeLoad ResolveHelp(string loadExcel, IReadOnlyList<Curve<Coordinate>> curves, SurfaceDistribution distribution, Func<string, IEnumerable<KeyValuePair<int, Pressure>?>> loadParser)
        {
            Guard.IsNotNullOrWhiteSpace(loadExcel, nameof(loadExcel));
            Guard.IsNotNull(curves, nameof(curves));
            Guard.IsNotNull(loadParser, nameof(loadParser));

            if (distribution == SurfaceDistribution.Uniform)
            {
                // Unparsable text yields a zero pressure rather than an error.
                return new StructuralSurfaceActionFreeLoadUniform(ReadDoubleStr(loadExcel));
            }

            return ResolveInDirection(loadExcel, curves, distribution, loadParser);
        }

        private IStructuralSurfaceActionFreeLoad ResolveInDirection(string loadExcel, IReadOnlyList<Curve<Coordinate>> curves, SurfaceDistribution distribution, Func<string, IEnumerable<KeyValuePair<int, Pressure>?>> loadParser)
        {
            int counter = 0;
            // The key selector runs once per coordinate, in order, and pre-increments the counter,
            // so the first coordinate gets key 1. This matches the node numbers written when a
            // load is turned back into text.
            var nodesDictionary = curves.GetFlattenListCoordinatesFromCurve()
                .ToDictionary((Coordinate _) => ++counter, (Coordinate coordinate) => coordinate);

            LoadInPoint[] loadsInPoints = ResolveItems(loadExcel, nodesDictionary, loadParser).ToArray();

            // Items beyond the ones a case uses are ignored. If there are fewer items than a case
            // needs, the array index throws.
            switch (distribution)
            {
                case SurfaceDistribution.DirectionX:
                    return new StructuralSurfaceActionFreeLoadOneDirection(SurfaceDistribution.DirectionX, loadsInPoints[0], loadsInPoints[1]);
                case SurfaceDistribution.DirectionY:
                    return new StructuralSurfaceActionFreeLoadOneDirection(SurfaceDistribution.DirectionY, loadsInPoints[0], loadsInPoints[1]);
                case SurfaceDistribution.DirectionXY:
                    return new StructuralSurfaceActionFreeLoadTwoDirections(loadsInPoints[0], loadsInPoints[1], loadsInPoints[2]);
                default:
                    throw new NotImplementedException();
            }
        }

        private IEnumerable<LoadInPoint> ResolveItems(string excelLoad, Dictionary<int, Coordinate> coordinates, Func<string, IEnumerable<KeyValuePair<int, Pressure>?>> loadParser)
        {
            Guard.IsNotNull(excelLoad, nameof(excelLoad));
            Guard.IsNotNull(coordinates, nameof(coordinates));
            // At least one coordinate is required because ReadOneItem falls back to the first one.
            Guard.HasAtLeastNElements(coordinates, 1, nameof(coordinates));

            // The results keep the parser's order, and that order decides which item becomes the
            // first, second or third load point.
            IEnumerable<KeyValuePair<int, Pressure>?> items = loadParser(excelLoad);
            IList<LoadInPoint> loadItems = new List<LoadInPoint>();
            foreach (KeyValuePair<int, Pressure>? item in items)
            {
                loadItems.Add(ReadOneItem(item, coordinates));
            }

            return loadItems;
        }

        private LoadInPoint ReadOneItem(KeyValuePair<int, Pressure>? source, Dictionary<int, Coordinate> coordinates)
        {
            Guard.IsNotNull(source, nameof(source));

            var pointIndex = source.Value.Key;

            // A node number with no coordinate, for example C7 on a surface with four nodes, puts
            // the pressure at the first coordinate of the dictionary instead of failing.
            return coordinates.ContainsKey(pointIndex)
                ? new LoadInPoint(coordinates[pointIndex], source.Value.Value)
                : new LoadInPoint(coordinates.Values.First(), source.Value.Value);
        }
    }
}
