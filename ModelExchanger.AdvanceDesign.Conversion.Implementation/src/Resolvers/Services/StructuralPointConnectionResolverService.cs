/*
 * Maps each coordinate to a StructuralPointConnection already present among the context's items,
 * keeping coordinate order. It throws an AutoMapperMappingException naming the X, Y and Z values
 * in metres as soon as a coordinate has no match. Whether a point matches is decided by the
 * coordinate's Equals with that point. The points are gathered once per call and then searched
 * linearly for each coordinate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Resolvers.Services
{
    public sealed class StructuralPointConnectionResolverService : IStructuralPointConnectionResolverService
    {
        public IReadOnlyList<StructuralPointConnection> Resolve(ResolutionContext context, IReadOnlyList<AdvanceDesignCoordinate> coordinates)
        {
            Guard.IsNotNull(context, nameof(context));
            Guard.IsNotNull(coordinates, nameof(coordinates));

            // The point list is built once per call, so each coordinate lookup scans the same
            // snapshot.
            IReadOnlyList<StructuralPointConnection> points = context.GetAllItems().OfType<StructuralPointConnection>().ToList();
            return GetStructuralPointConnections(points, coordinates);
        }

        private IReadOnlyList<StructuralPointConnection> GetStructuralPointConnections(IReadOnlyList<StructuralPointConnection> points, IReadOnlyList<AdvanceDesignCoordinate> coordinates)
        {
            List<StructuralPointConnection> pointConnections = new List<StructuralPointConnection>();
            foreach (AdvanceDesignCoordinate coordinate in coordinates)
            {
                // If several points match, the first in context order is used. Repeated
                // coordinates map to the same point object.
                StructuralPointConnection foundPoint = points.FirstOrDefault(point => coordinate.Equals(point));
                if (foundPoint != null)
                {
                    pointConnections.Add(foundPoint);
                }
                else
                {
                    throw new AutoMapperMappingException($"Couldn't find reference to StructuralPointConnection with X = '{coordinate.X.Meters}', Y = '{coordinate.Y.Meters}', Z = '{coordinate.Z.Meters}'.");
                }
            }

            return pointConnections;
        }
    }
}
