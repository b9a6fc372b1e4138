/*
 * Chooses the BimPlus surface member type from the source thickness. Constant thickness maps to
 * the plain member and any other thickness to the varying member, each through its own mapper
 * configuration.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.Base;

namespace ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters
{
	// ReSharper disable once ClassNeverInstantiated.Global
	public sealed class StructuralSurfaceMemberTypeConverter : ITypeConverter<StructuralSurfaceMember,
		BimPlusStructuralSurfaceMemberAbstract>
	{
		public BimPlusStructuralSurfaceMemberAbstract Convert(StructuralSurfaceMember source,
			BimPlusStructuralSurfaceMemberAbstract destination,
			ResolutionContext context)
		{
			if (source.Thickness.IsConstantThickness())
			{
				// The destination is cast to the chosen subtype, so a supplied destination of the
				// other subtype makes the cast throw; a null destination passes through.
				return context.Mapper.Map<StructuralSurfaceMember, BimPlusStructuralSurfaceMember>(source, (BimPlusStructuralSurfaceMember)destination);
			}
			
			return context.Mapper.Map<StructuralSurfaceMember, BimPlusStructuralSurfaceMemberVarying>(source, (BimPlusStructuralSurfaceMemberVarying)destination);
		}
	}
}
