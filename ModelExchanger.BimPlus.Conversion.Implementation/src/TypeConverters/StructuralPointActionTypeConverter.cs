using AutoMapper;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;

namespace ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters
{
	// ReSharper disable once UnusedType.Global
	public class StructuralPointActionTypeConverter : ITypeConverter<BimPlusStructuralPointAction,
		StructuralPointLoadBase<UnitsNet.Force, ModelExchanger.AnalysisDataModel.Enums.ActionDirection>>
	{
		public StructuralPointLoadBase<UnitsNet.Force, ModelExchanger.AnalysisDataModel.Enums.ActionDirection>
			Convert(BimPlusStructuralPointAction source,
				StructuralPointLoadBase<UnitsNet.Force, ModelExchanger.AnalysisDataModel.Enums.ActionDirection>
					destination, ResolutionContext context)
		{
			// A force on a beam gets the on-beam reference and a force in a node the on-point
			// reference. Swapping these cases changes which reference type every point force gets.
			switch (source.ForceAction)
			{
				case ModelExchanger.AnalysisDataModel.Enums.PointForceAction.OnBeam:
					return context.Mapper
						.Map<StructuralPointAction<ModelExchanger.AnalysisDataModel.StructuralReferences.Points
							.PointStructuralReferenceOnBeam>>(source);
				case ModelExchanger.AnalysisDataModel.Enums.PointForceAction.OnNode:
					return context.Mapper
						.Map<StructuralPointAction<ModelExchanger.AnalysisDataModel.StructuralReferences.Points
							.PointStructuralReferenceOnPoint>>(source);
				// Any other ForceAction value yields null instead of throwing, so callers must
				// tolerate a missing load.
				default:
					return null;
			}
		}
	}
}
