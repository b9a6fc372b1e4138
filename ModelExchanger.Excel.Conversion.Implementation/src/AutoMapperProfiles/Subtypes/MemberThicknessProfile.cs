/*
 * AutoMapper profile that maps member thickness subtypes to Excel rows and back. On export, each
 * of the three thickness lengths is passed through MapLengthRounded. On import, the three
 * reference points are resolved by name with SafeGetReferenceObject.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using SAF.DataAccess.Models.Subtypes;
using System.Globalization;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Subtypes
{
    /// <inheritdoc />
    public sealed class MemberThicknessProfile : Profile
    {
        /// <inheritdoc />
        public MemberThicknessProfile()
        {
            CreateMap<MemberThickness<StructuralPointConnection>, ExcelMemberThickness>()
                .ForMember(dest => dest.ThicknessFirst, opt => opt.MapFrom(src => MapLengthRounded(src.ThicknessFirst)))
                .ForMember(dest => dest.ThicknessSecond, opt => opt.MapFrom(src => MapLengthRounded(src.ThicknessSecond)))
                .ForMember(dest => dest.ThicknessThird, opt => opt.MapFrom(src => MapLengthRounded(src.ThicknessThird)));

            // This is a separate map rather than ReverseMap, so the rounding step is not applied
            // to thicknesses on import. Only the point lookups are configured explicitly here.
            CreateMap<ExcelMemberThickness, MemberThickness<StructuralPointConnection>>()
                .ForMember(dest => dest.PointFirst, opt => opt.MapFrom((src, dst, member, context) => context.SafeGetReferenceObject<StructuralPointConnection>(src.PointFirst)))
                .ForMember(dest => dest.PointSecond, opt => opt.MapFrom((src, dst, member, context) => context.SafeGetReferenceObject<StructuralPointConnection>(src.PointSecond)))
                .ForMember(dest => dest.PointThird, opt => opt.MapFrom((src, dst, member, context) => context.SafeGetReferenceObject<StructuralPointConnection>(src.PointThird)));
        }

        /// <summary>
        /// Formats the number with ToFormattedInvariantCultureString and appends the unit
        /// abbreviation. It then parses the text back into a Length. The result carries the
        /// formatted precision while keeping the original unit.
        /// </summary>
        private Length? MapLengthRounded(Length? value)
        {
            // A missing thickness stays null instead of being formatted.
            if (value == null)
                return null;
            // The invariant culture is used for both the abbreviation and the parse. This keeps
            // the text readable regardless of the machine's regional settings.
            return Length.Parse(value.Value.Value.ToFormattedInvariantCultureString() + " " + Length.GetAbbreviation(value.Value.Unit, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }
    }
}
