/*
 * Builds the analysis-model free surface load definition from its Excel form. The mapped
 * distribution chooses a uniform, one-direction or two-direction load. Point loads take their
 * location from the destination's already-mapped curves by 1-based index. For that reason
 * destination.Curves must be set before this resolver runs, and the guard throws otherwise.
 */
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using ModelExchanger.Shared.Models.Enums;
using System;
using System.Linq;
using AutoMapper;
using GarveNor.CodeContracts;
using UnitsNet;
using SAF.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.Conversion.Implementation.Resolvers.Load
{
	public sealed class StructuralSurfaceActionFreeLoadDefinitionResolver
		: IValueResolver<ExcelStructuralSurfaceActionFree, StructuralSurfaceActionFree,
			IStructuralSurfaceActionFreeLoad>
	{
		public IStructuralSurfaceActionFreeLoad Resolve(ExcelStructuralSurfaceActionFree source,
			StructuralSurfaceActionFree destination, IStructuralSurfaceActionFreeLoad destMember,
			ResolutionContext context)
		{
			Guard.IsNotNull(source, nameof(source));
			Guard.IsNotNull(destination, nameof(destination));
			Guard.IsNotNull(destination.Curves, nameof(destination.Curves));


			// This relies on the mapper having a map from the Excel distribution type to
			// SurfaceDistribution.
			var distribution = context.Mapper.Map<SurfaceDistribution>(source.Distribution);

			// Indices are resolved against this flattened list, so the flattening must match the
			// one that wrote them.
			var coordinates = destination.Curves.GetFlattenListCoordinatesFromCurve().ToArray();

			return Process(source, distribution, coordinates);
		}

		private IStructuralSurfaceActionFreeLoad Process(ExcelStructuralSurfaceActionFree source,
			SurfaceDistribution distribution, Coordinate[] coordinates)
		{
			switch (distribution)
			{
				case SurfaceDistribution.Uniform:
					// A uniform load reads only ValueFirst. If that value is null, Nullable.Value
					// throws InvalidOperationException.
					return new StructuralSurfaceActionFreeLoadUniform(source.Q.ValueFirst.Value);
				case SurfaceDistribution.DirectionX:
				// X and Y share the one-direction shape, and the distribution is passed on so the
				// direction is kept.
				case SurfaceDistribution.DirectionY:
					return ProcessOneDirection(source, distribution, coordinates);
				case SurfaceDistribution.DirectionXY:
					return ProcessTwoDirections(source, coordinates);
				default:
					// Any distribution not listed above, including an undefined value, throws.
					throw new ArgumentOutOfRangeException(nameof(distribution), distribution, null);
			}
		}

		private StructuralSurfaceActionFreeLoadTwoDirections ProcessTwoDirections(ExcelStructuralSurfaceActionFree source, Coordinate[] coordinates)
		{
			var first = CreateLoadInPoint(source.Q.IndexFirst, source.Q.ValueFirst, coordinates);
			var second = CreateLoadInPoint(source.Q.IndexSecond, source.Q.ValueSecond, coordinates);
			var third = CreateLoadInPoint(source.Q.IndexThird, source.Q.ValueThird, coordinates);

			return new StructuralSurfaceActionFreeLoadTwoDirections(first, second, third);
		}

		private StructuralSurfaceActionFreeLoadOneDirection ProcessOneDirection(ExcelStructuralSurfaceActionFree source,
			SurfaceDistribution distribution, Coordinate[] coordinates)
		{
			var first = CreateLoadInPoint(source.Q.IndexFirst, source.Q.ValueFirst, coordinates);
			var second = CreateLoadInPoint(source.Q.IndexSecond, source.Q.ValueSecond, coordinates);

			return new StructuralSurfaceActionFreeLoadOneDirection(distribution, first, second);
		}

		private LoadInPoint CreateLoadInPoint(int? index, Pressure? value, Coordinate[] coordinates)
		{
			// The index is 1-based, so 1 selects coordinates[0]. A null index or value throws
			// InvalidOperationException. An index of 0, which the Excel resolver writes for an
			// unmatched location, gives -1 here and throws IndexOutOfRangeException, as does any
			// index past the end.
			return new LoadInPoint(coordinates[index.Value - 1], value.Value);
		}
	}
}
