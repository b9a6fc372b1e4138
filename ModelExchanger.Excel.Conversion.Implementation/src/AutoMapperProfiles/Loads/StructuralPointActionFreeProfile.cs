/*
 * Translates point actions between the data model, which keeps the direction as three separate
 * components, and the Excel form, which groups them in one vector object. Members not configured
 * here are matched by name through AutoMapper's conventions. The reverse map also leaves the
 * validity members out of the mapping.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    using AutoMapper;
    using ModelExchanger.AnalysisDataModel.Loads;
    using SAF.DataAccess.Models.Loads;
    using SAF.DataAccess.Models.Subtypes;
    using UnitsNet;

    public sealed class StructuralPointActionFreeProfile : Profile
    {
        public StructuralPointActionFreeProfile()
        {
            // Builds a new vector object on each forward mapping, copying the three separate
            // direction components into its X, Y and Z.
            this
                .CreateMap<StructuralPointActionFree, ExcelStructuralPointActionFree>()
                .ForMember(
                    instance => instance.DirectionVector,
                    opt => opt.MapFrom(
                        src => new ExcelLoadDirectionVector<Force>
                        {
                            X = src.DirectionVectorX,
                            Y = src.DirectionVectorY,
                            Z = src.DirectionVectorZ,
                        }));

            // Splits the vector back into the three components, so a value mapped forward and then
            // back keeps its direction.
            this
                .CreateMap<ExcelStructuralPointActionFree, StructuralPointActionFree>()
                .ForMember(
                    instance => instance.DirectionVectorX,
                    opt =>
                        {
                            opt.MapFrom(src => src.DirectionVector.X);
                        })
                .ForMember(
                    instance => instance.DirectionVectorY,
                    opt =>
                        {
                            opt.MapFrom(src => src.DirectionVector.Y);
                        })
                .ForMember(
                    instance => instance.DirectionVectorZ,
                    opt =>
                        {
                            opt.MapFrom(src => src.DirectionVector.Z);
                        })
                .ForMember(
                    instance => instance.Validity,
                    opt =>
                        {
                            // Validity and its range are not read from the Excel form; ignoring
                            // them stops configuration validation from reporting them as unmapped
                            // and leaves the destination's own values in place.
                            opt.Ignore();
                        })
                .ForMember(
                    instance => instance.ValidityFrom,
                    opt =>
                        {
                            opt.Ignore();
                        })
                .ForMember(
                    instance => instance.ValidityTo,
                    opt =>
                        {
                            opt.Ignore();
                        });
        }
    }
}
