/*
 * Maps surface force actions between Excel rows and the analysis model. Reading from Excel, a
 * non-blank 2D region reference suppresses the member lookup. Writing to Excel, the action kind is
 * derived from which reference the analysis object carries.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Loads.Local;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers.Load;
using SAF.DataAccess.Models.Loads;
using SAF.DataAccess.Models.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers.Structure.Surface;
using ModelExchanger.AnalysisDataModel.Loads.Local.Temperature;
using SAF.DataAccess.Models.Enums;
using UnitsNet.Units;
using ForceUnit = ModelExchanger.Shared.Models.Units.Enums.ForceUnit;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    public sealed class StructuralSurfaceActionProfile : Profile
    {
        public StructuralSurfaceActionProfile()
        {
            CreateMap<ExcelStructuralSurfaceAction, StructuralSurfaceAction>()
                .ForMember(instance => instance.Member2DReference, opt =>
                {
                    // The four-argument overload supplies the resolution context, which the
                    // reference lookup below needs.
                    opt.MapFrom((src, dest, member, context) =>
                    {
                        // If the member2D region is not empty, then we should not retrieve
                        // the 2D member reference.
                        if (!string.IsNullOrWhiteSpace(src.Member2DRegionReference))
                            return null;

                        // Reached for a null, empty or whitespace region, so a region of "  "
                        // still leads here, while "R1" returns null above.
                        return context.SafeGetReferenceObject<StructuralSurfaceMember>(src.Member2DReference);
                    });
                })
                .ReverseMap()
                .ForMember(instance => instance.ForceAction, opt =>
                {
                    opt.MapFrom((src, dest, member) =>
                    {
                        // Checks run in priority order: when both a region and a member are set,
                        // the region wins and AcsgSur2DRegion is written.
                        if (src.Member2DRegionReference != null)
                            return ExcelSurfaceForceAction.AcsgSur2DRegion;

                        if (src.Member2DReference != null)
                            return ExcelSurfaceForceAction.AcsgSur2D;

                        if (src.Member2DDistributionReference != null)
                            return ExcelSurfaceForceAction.AcsgSurDist;


                        // With none of the three references set, the mapping fails with
                        // NotSupportedException.
                        throw new System.NotSupportedException();
                    });
                });
        }
    }
}
