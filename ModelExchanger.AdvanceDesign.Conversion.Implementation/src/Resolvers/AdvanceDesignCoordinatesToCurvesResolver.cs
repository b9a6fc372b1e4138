/*
 * AutoMapper value resolver that turns a source's coordinates into line curves between
 * StructuralPointConnection objects that already exist in the mapping context. The injected
 * service finds them in coordinate order. Two points give one line. Any other count gives a closed
 * ring in which each point joins the next and the last joins back to the first. A source with
 * exactly one coordinate is rejected with an AutoMapperMappingException.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using GarveNor.CodeContracts;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Resolvers.Services;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Resolvers
{
    public sealed class AdvanceDesignCoordinatesToCurvesResolver : IValueResolver<IHasAdvanceDesignCoordinates, object, IReadOnlyList<Curve<StructuralPointConnection>>>
    {
        private readonly IStructuralPointConnectionResolverService resolverService;

        public AdvanceDesignCoordinatesToCurvesResolver(IStructuralPointConnectionResolverService resolverService)
        {
            this.resolverService = Guard.IsNotNull(resolverService, nameof(resolverService));
        }

        public IReadOnlyList<Curve<StructuralPointConnection>> Resolve(IHasAdvanceDesignCoordinates source, object destination, IReadOnlyList<Curve<StructuralPointConnection>> destMember, ResolutionContext context)
        {
            IReadOnlyList<AdvanceDesignCoordinate> coordinates = source.GetCoordinates();
            // Only a count of exactly one is rejected. With zero coordinates the service returns
            // an empty list and the ring loop produces no curves.
            if (coordinates.Count == 1)
            {
                throw new AutoMapperMappingException(string.Empty, new ArgumentException("Source needs to have at least 2 Coordinates."));
            }

            // The service throws if any coordinate has no matching point connection, so every
            // returned list has one node per coordinate.
            IReadOnlyList<StructuralPointConnection> points = resolverService.Resolve(context, coordinates);
            // Two points are handled apart because the ring logic would emit both A to B and B to
            // A for them.
            if (points.Count == 2)
            {
                return CreateCurveFromTwoNodes(points[0], points[1]);
            }

            return CreateCurvesFromNodes(points);
        }

        private IReadOnlyList<Curve<StructuralPointConnection>> CreateCurveFromTwoNodes(StructuralPointConnection node1, StructuralPointConnection node2)
        {
            List<Curve<StructuralPointConnection>> curves = new List<Curve<StructuralPointConnection>>();
            curves.Add(new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new []{node1, node2}));
            return curves;
        }

        private IReadOnlyList<Curve<StructuralPointConnection>> CreateCurvesFromNodes(IReadOnlyList<StructuralPointConnection> points)
        {
            List<Curve<StructuralPointConnection>> curves = new List<Curve<StructuralPointConnection>>();
            // Example: points A, B, C give A to B, B to C and C to A. The modulo wraps the last
            // index back to 0 to close the ring.
            for (int i = 0; i < points.Count; i++)
            {
                StructuralPointConnection first = points[i];
                StructuralPointConnection second = points[(i + 1) % points.Count];
                Curve<StructuralPointConnection> curve = new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new List<StructuralPointConnection>{first, second});
                curves.Add(curve);
            }

            return curves;
        }
    }
}
