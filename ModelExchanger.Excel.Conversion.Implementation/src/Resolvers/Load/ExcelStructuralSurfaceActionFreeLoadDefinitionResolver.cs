/*
 * AutoMapper value resolver that writes a free surface load's definition into its Excel form.
 * There, each point load refers to its location by a 1-based position in the flattened coordinate
 * list of the load's curves. A uniform definition fills only the first value, a one-direction
 * definition fills two index and value pairs, and a two-direction definition fills three. A
 * definition of any other type leaves the result as it was.
 */
using System.Linq;
using AutoMapper;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using SAF.DataAccess.Models.Loads;
using SAF.DataAccess.Models.Subtypes;
using ExcelStructuralSurfaceActionFree = SAF.DataAccess.Models.Loads.ExcelStructuralSurfaceActionFree;

namespace ModelExchanger.Excel.Conversion.Implementation.Resolvers.Load
{
	public sealed class ExcelStructuralSurfaceActionFreeLoadDefinitionResolver
		: IValueResolver<StructuralSurfaceActionFree, ExcelStructuralSurfaceActionFree,
			ExcelStructuralSurfaceActionFreeLoadDefinition>
	{
		public ExcelStructuralSurfaceActionFreeLoadDefinition Resolve(StructuralSurfaceActionFree source,
			ExcelStructuralSurfaceActionFree destination, ExcelStructuralSurfaceActionFreeLoadDefinition destMember,
			ResolutionContext context)
		{
			Guard.IsNotNull(source, nameof(source));
			Guard.IsNotNull(destination, nameof(destination));

			// The flattening order must match the one used by
			// StructuralSurfaceActionFreeLoadDefinitionResolver, because the indices written here
			// are read back against those flattened coordinates there.
			var coordinates = source.Curves.GetFlattenListCoordinatesFromCurve().ToArray();

			// An existing destination member is filled in place; only fields of the matching
			// definition kind are overwritten.
			var result = destMember ?? new ExcelStructuralSurfaceActionFreeLoadDefinition();


			if (source.LoadDefinition is StructuralSurfaceActionFreeLoadUniform uniform)
			{
				result.ValueFirst = uniform.Value;
			}
			else if (source.LoadDefinition is StructuralSurfaceActionFreeLoadOneDirection oneDir)
			{
				result.IndexFirst = GetCoordinateIndex(oneDir.ValueFirst.Location, coordinates);
				result.ValueFirst = oneDir.ValueFirst.Value;

				result.IndexSecond = GetCoordinateIndex(oneDir.ValueSecond.Location, coordinates);
				result.ValueSecond = oneDir.ValueSecond.Value;
			}
			else if (source.LoadDefinition is StructuralSurfaceActionFreeLoadTwoDirections twoDir)
			{
				result.IndexFirst = GetCoordinateIndex(twoDir.ValueFirst.Location, coordinates);
				result.ValueFirst = twoDir.ValueFirst.Value;

				result.IndexSecond = GetCoordinateIndex(twoDir.ValueSecond.Location, coordinates);
				result.ValueSecond = twoDir.ValueSecond.Value;

				result.IndexThird = GetCoordinateIndex(twoDir.ValueThird.Location, coordinates);
				result.ValueThird = twoDir.ValueThird.Value;
			}

			return result;
		}

		private int GetCoordinateIndex(Coordinate coordinate, Coordinate[] coordinates)
		{
			// The match uses Coordinate's equality and is made 1-based: a match at position 0
			// gives 1, and a location that is not found gives -1 + 1 = 0.
			return System.Array.IndexOf(coordinates, coordinate) + 1;
		}
	}
}
