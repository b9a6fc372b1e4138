/*
 * Registers two-way AutoMapper mappings between the data-access and Excel varying curve member
 * types, with each direction handled by the same generic type converter.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.TypeConverters;
using SAF.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
	public sealed class StructuralCurveMemberVaryingProfile : Profile
	{
		public StructuralCurveMemberVaryingProfile()
		{
			// ConvertUsing hands the whole conversion to the converter, so member-level
			// configuration added to either map would be ignored.
			CreateMap<StructuralCurveMemberVarying, ExcelStructuralCurveMemberVarying>()
				.ConvertUsing<StructuralCurveMemberVaryingTypeConverter<StructuralCurveMemberVarying, ExcelStructuralCurveMemberVarying>>();

			CreateMap<ExcelStructuralCurveMemberVarying, StructuralCurveMemberVarying>()
				.ConvertUsing<StructuralCurveMemberVaryingTypeConverter<ExcelStructuralCurveMemberVarying, StructuralCurveMemberVarying>>();
		}
	}
}
