using AutoMapper;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;

namespace ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters
{
	// ReSharper disable once UnusedType.Global
	public class StructuralPointMomentTypeConverter : ITypeConverter<BimPlusStructuralPointMoment,
		StructuralPointLoadBase<UnitsNet.Torque, ModelExchanger.AnalysisDataModel.Enums.MomentDirection>>
	{
		public StructuralPointLoadBase<UnitsNet.Torque, ModelExchanger.AnalysisDataModel.Enums.MomentDirection>
			Convert(BimPlusStructuralPointMoment source,
				StructuralPointLoadBase<UnitsNet.Torque, ModelExchanger.AnalysisDataModel.Enums.MomentDirection>
					destination, ResolutionContext context)
		{
			// As with point forces, OnBeam maps to the on-beam reference and OnNode to the
			// on-point reference. Swapping the cases changes the reference type of every point
			// moment.
			switch (source.ForceAction)
			{
				case ModelExchanger.AnalysisDataModel.Enums.PointForceAction.OnBeam:
					return context.Mapper
						.Map<StructuralPointMoment<ModelExchanger.AnalysisDataModel.StructuralReferences.Points
							.PointStructuralReferenceOnBeam>>(source);
				case ModelExchanger.AnalysisDataModel.Enums.PointForceAction.OnNode:
					return context.Mapper
						.Map<StructuralPointMoment<ModelExchanger.AnalysisDataModel.StructuralReferences.Points
							.PointStructuralReferenceOnPoint>>(source);
				// Any other ForceAction value returns null rather than failing, so callers must
				// handle a missing moment.
				default:
					return null;
			}
		}
	}
}
