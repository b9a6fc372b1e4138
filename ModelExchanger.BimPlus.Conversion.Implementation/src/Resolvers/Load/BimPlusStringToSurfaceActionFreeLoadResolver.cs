/*
 * Builds the analysis model's free surface load from a BimPlus free surface action while
 * AutoMapper maps that member. Resolve first gets the member's boundary curves through the
 * injected curve resolver. It then hands the load value Q, those curves and the distribution to
 * the shared base helper. Load-text parsing reaches that helper as a callback that wraps the
 * injected parser.
 */
using System.Collections.Generic;

using AutoMapper;

using GarveNor.CodeContracts;

using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.Shared.Implementation.Parsers;
using ModelExchanger.Shared.Implementation.Resolvers.Load;

namespace ModelExchanger.BimPlus.Conversion.Implementation.Resolvers.Load
{
	public class BimPlusStringToSurfaceActionFreeLoadResolver : StringToSurfaceActionFreeLoadResolverShared, IValueResolver<object, object, IStructuralSurfaceActionFreeLoad>
	{
		private readonly SurfaceActionFreeLoadParser parser;

		private readonly BimPlusStructuralMemberToCurvesResolver<Coordinate> coordinateResolver;

		public BimPlusStringToSurfaceActionFreeLoadResolver(BimPlusStructuralMemberToCurvesResolver<Coordinate> coordinateResolver, SurfaceActionFreeLoadParser parser) {
			// Both dependencies go through Guard.IsNotNull before they are stored.
			this.parser = Guard.IsNotNull(parser, nameof(parser));
			this.coordinateResolver = Guard.IsNotNull(coordinateResolver, nameof(coordinateResolver));
		}

		public IStructuralSurfaceActionFreeLoad Resolve(object source, object destination, IStructuralSurfaceActionFreeLoad destMember, ResolutionContext context) {
			// Source and destination are typed as object, so they are cast here to the concrete
			// types this resolver expects.
			StructuralSurfaceActionFree structuralSurfaceActionFree = Guard.IsOfType<StructuralSurfaceActionFree>(destination, nameof(destination));
			var bimPlusStructuralSurfaceActionFree = Guard.IsOfType<BimPlusStructuralSurfaceActionFree>(source, nameof(source));

			// The destination's current Curves are passed as the member value, and the resolved
			// curves then go into the load.
			IReadOnlyList<Curve<Coordinate>> coordinates = coordinateResolver.Resolve(bimPlusStructuralSurfaceActionFree, structuralSurfaceActionFree, structuralSurfaceActionFree.Curves, context);

			// The helper gets parsing as a function rather than the parser itself, so it can stay
			// shared.
			return ResolveHelp(bimPlusStructuralSurfaceActionFree.Q, coordinates, bimPlusStructuralSurfaceActionFree.Distribution, loadExcelString => {
				return parser.ReadSurfaceFreeLoad(loadExcelString);
			});
		}
	}
}
