/*
 * Converts an Excel point moment into the analysis model's point moment, choosing the reference
 * type from its force action: a fixed load becomes a moment referenced on a beam, a free point one
 * referenced on a point.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
	/// <summary>
	/// An interface adapter class for converting between <see cref="ExcelStructuralPointMoment"/> and <see cref="StructuralPointMoment"/>.
	/// </summary>
	public sealed class StructuralPointMomentTypeConverter :
		ITypeConverter<ExcelStructuralPointMoment, StructuralPointLoadBase<Torque, AnalysisDataModel.Enums.MomentDirection>>
	{
		/// <inheritdoc />
		public StructuralPointLoadBase<Torque, AnalysisDataModel.Enums.MomentDirection> Convert ( ExcelStructuralPointMoment source, StructuralPointLoadBase<Torque, AnalysisDataModel.Enums.MomentDirection> destination, ResolutionContext context )
		{
			switch ( source.ForceAction )
			{
				case ExcelPointForceAction.FixedLoad:
					return context.Mapper.Map<StructuralPointMoment<PointStructuralReferenceOnBeam>> ( source );

				case ExcelPointForceAction.FreePoint:
					return context.Mapper.Map<StructuralPointMoment<PointStructuralReferenceOnPoint>> ( source );
			}

			// Force actions other than these two produce null.
			return null;
		}
	}
}
