/*
 * Writes a surface free load back to the text form that the string-to-load resolver reads, acting
 * as an AutoMapper value resolver over StructuralSurfaceActionFree. The curves' coordinates are
 * flattened and numbered from 1, and the load is then dispatched on its concrete type. A uniform
 * load becomes its bare kN/m² value. One- and two-direction loads become two or three
 * "C<n>:<value>" items joined by "; ". Each load point gets its node number by comparing
 * coordinates within a small tolerance in meters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AutoMapper;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.Shared.Models.Interfaces;
using ICoordinate = ModelExchanger.Shared.Models.Interfaces.ICoordinate;
using UnitsNet;

namespace ModelExchanger.Shared.Implementation.Resolvers.Load
{
    /// <summary>
    /// Surface action free load resolver to text.
    /// </summary>
    public sealed class SurfaceActionFreeLoadToStringResolverShared : SurfaceActionFreeLoadResolverBase, IValueResolver<object, object, string>
    {
        #region IValueResolver<object, object, string> members

        /// <summary>
        /// Resolves the text.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="destination">Destination.</param>
        /// <param name="destMember">Destination member.</param>
        /// <param name="context">Resolution context.</param>
        /// <returns>Converted text.</returns>
        public string Resolve(object source, object destination, string destMember, ResolutionContext context)
        {
            // Only the source is used, and it must be a StructuralSurfaceActionFree. The
            // destination, member and context arguments are ignored.
            var structuralSurfaceActionFree = Guard.IsOfType<StructuralSurfaceActionFree>(source, nameof(source));

            return this.ResolveHelp(structuralSurfaceActionFree.LoadDefinition, structuralSurfaceActionFree.Curves);
        }
        #endregion

        /// <summary>
        /// Resolves the text.
        /// </summary>
        /// <param name="source">Load to be resolved.</param>
        /// <param name="curves">Curves.</param>
        /// <returns>Converted text.</returns>
        public string ResolveHelp(IStructuralSurfaceActionFreeLoad source, IReadOnlyList<Curve<Coordinate>> curves)
        {
            Guard.IsNotNull(source, nameof(source));
            Guard.IsNotNull(curves, nameof(curves));

            int counter = 0;
            // This uses the same pre-incremented counter as the reading side, so the node numbers
            // written here point back to the same coordinates when the text is parsed.
            var nodesDictionary = curves.GetFlattenListCoordinatesFromCurve()
                .ToDictionary((Coordinate _) => ++counter, (Coordinate coordinate) => coordinate as ICoordinate);

            return this.ResolveHelp(source, nodesDictionary);
        }

        #region private

        private string ResolveHelp(IStructuralSurfaceActionFreeLoad source, Dictionary<int, ICoordinate> coordinates)
        {
            Guard.IsNotNull(source, nameof(source));
            Guard.IsNotNull(coordinates, nameof(coordinates));

            // Each concrete type is checked in turn, and any other load type throws
            // NotImplementedException.
            if (source is StructuralSurfaceActionFreeLoadUniform uniformLoad)
            {
                return Resolve(uniformLoad);
            }

            if (source is StructuralSurfaceActionFreeLoadOneDirection oneDirectionLoad)
            {
                return Resolve(oneDirectionLoad, coordinates);
            }

            if (source is StructuralSurfaceActionFreeLoadTwoDirections twoDirectionsLoad)
            {
                return Resolve(twoDirectionsLoad, coordinates);
            }

            throw new NotImplementedException();
        }

        private string Resolve(StructuralSurfaceActionFreeLoadUniform source)
        {
            Guard.IsNotNull(source, nameof(source));

            var stringBuilder = new StringBuilder();
            // Invariant culture keeps a dot as the decimal separator, so 2.5 kN/m² becomes "2.5",
            // which the reader's invariant parse accepts.
            stringBuilder.Append(this.GetLoadValue(source.Value));

            return stringBuilder.ToString();
        }

        private string Resolve(StructuralSurfaceActionFreeLoadOneDirection freeLoadDefinition, Dictionary<int, ICoordinate> coordinates)
        {
            Guard.IsNotNull(freeLoadDefinition, nameof(freeLoadDefinition));
            Guard.IsNotNull(coordinates, nameof(coordinates));

            var stringBuilder = new StringBuilder();
            // Items are written first, then second, because the reader takes its first and second
            // load points in that order.
            stringBuilder.Append(this.LoadWithPosition(freeLoadDefinition.ValueFirst.Value, freeLoadDefinition.ValueFirst.Location, coordinates) ?? string.Empty);
            stringBuilder.Append(this.LoadWithPosition(freeLoadDefinition.ValueSecond.Value, freeLoadDefinition.ValueSecond.Location, coordinates) ?? string.Empty);

            // Every item ends with "; ", so the trailing space is trimmed and then the semicolon.
            // For example, "C1:2.5; C3:4; " becomes "C1:2.5; C3:4". The reader strips spaces, so
            // the inner ones do no harm.
            return stringBuilder.ToString().TrimEnd(' ').TrimEnd(';');
        }

        private string Resolve(StructuralSurfaceActionFreeLoadTwoDirections freeLoadDefinition, Dictionary<int, ICoordinate> coordinates)
        {
            Guard.IsNotNull(freeLoadDefinition, nameof(freeLoadDefinition));
            Guard.IsNotNull(coordinates, nameof(coordinates));

            var stringBuilder = new StringBuilder();
            // Items are written in first, second, third order, which the reader relies on to
            // rebuild the same three points.
            stringBuilder.Append(this.LoadWithPosition(freeLoadDefinition.ValueFirst.Value, freeLoadDefinition.ValueFirst.Location, coordinates) ?? string.Empty);
            stringBuilder.Append(this.LoadWithPosition(freeLoadDefinition.ValueSecond.Value, freeLoadDefinition.ValueSecond.Location, coordinates) ?? string.Empty);
            stringBuilder.Append(this.LoadWithPosition(freeLoadDefinition.ValueThird.Value, freeLoadDefinition.ValueThird.Location, coordinates) ?? string.Empty);

            return stringBuilder.ToString().TrimEnd(' ').TrimEnd(';');
        }

        private string LoadWithPosition(Pressure value, ICoordinate location, Dictionary<int, ICoordinate> coordinates)
        {
            Guard.IsNotNull(location, nameof(location));

            // The cast to a nullable pair lets FirstOrDefault return null when nothing matches;
            // without it, the default would be key 0 with a null coordinate. When several nodes
            // match, the first one enumerated wins.
            var sameLocation =
                coordinates.Where(keyValue => this.AreSame(keyValue.Value, location))
                    .Select(keyValue => (KeyValuePair<int, ICoordinate>?)keyValue)
                    .FirstOrDefault();

            string loadValue = this.GetLoadValue(value);
            // A location that matches no node is written as a bare value followed by "; ", which
            // the parser reads as an item without a node.
            return sameLocation.HasValue
                ? $"{this.NodePreposition}{sameLocation.Value.Key}:{loadValue}; "
                : $"{loadValue}; ";
        }

        private bool AreSame(ICoordinate first, ICoordinate second)
        {
            const double err = 1e-5;

            // Each axis must differ by less than 1e-5 m (0.01 mm). For example, X values of
            // 1.000004 m and 1.0 m match, but 1.00002 m and 1.0 m do not.
            return Math.Abs(first.X.Meters - second.X.Meters) < err &&
                   Math.Abs(first.Y.Meters - second.Y.Meters) < err &&
                   Math.Abs(first.Z.Meters - second.Z.Meters) < err;
        }

        #endregion
    }
}
