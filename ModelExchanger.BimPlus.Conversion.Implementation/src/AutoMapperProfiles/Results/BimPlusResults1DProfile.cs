/*
 * Configures two-way AutoMapper maps between the analysis model's one-dimensional results and the
 * BimPlus result models. The base result and magnitude maps list their derived pairs with Include,
 * so mapping through a base type picks the derived map from the runtime type. Deformation
 * magnitudes are the only ones given unit conversions: UnitsNet quantities become plain millimetre
 * and milliradian numbers, and back again.
 */
using AutoMapper;

using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;

using ModelExchanger.BimPlus.DataAccess.Models.Results;
using ModelExchanger.BimPlus.DataAccess.Models.Results.OneD;
using ModelExchanger.BimPlus.DataAccess.Models.Results.OneD.Magnitudes;

using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.Results
{
    public class BimPlusResults1DProfile:Profile
    {
        #region Constructor
        public BimPlusResults1DProfile()
        {
            #region Result

            // Mapping a Result1DBase hands off to the internal forces, deformation or
            // reinforcement design map; each of those pairs is also registered on its own just
            // below.
            this.CreateMap<Result1DBase, BimPlusResult1DBase>()
                .Include<InternalForces1D, BimPlusInternalForces1D>()
                .Include<Deformation1D, BimPlusDeformation1D>()
                .Include<ReinforcementDesign1D, BimPlusReinforcementDesign1D>()
                .ReverseMap();

            this.CreateMap<Section, BimPlusSection>().ReverseMap();

            this.CreateMap<InternalForces1D, BimPlusInternalForces1D>().ReverseMap();
            this.CreateMap<Deformation1D, BimPlusDeformation1D>().ReverseMap();
            this.CreateMap<ReinforcementDesign1D, BimPlusReinforcementDesign1D>().ReverseMap();


            #endregion //Result

            #region ResultMagnitude

            // Magnitudes are mapped through their interfaces, so the runtime type of each
            // magnitude decides which of the three derived maps below is used.
            this.CreateMap<IMagnitude1D, IBimPlusMagnitude1D>()
                .Include<InternalForcesMagnitude1D, BimPlusInternalForcesMagnitude1D>()
                .Include<DeformationMagnitude1D, BimPlusDeformationMagnitude1D>()
                .Include<ReinforcementDesignMagnitude1D, BimPlusReinforcementDesignMagnitude1D>()

                .ReverseMap();

            this.CreateMap<InternalForcesMagnitude1D, BimPlusInternalForcesMagnitude1D>().ReverseMap();

            // Outgoing deformations are written as bare numbers in fixed units; for example a Ux
            // of 0.0025 m becomes 2.5 and a Fix of 0.002 rad becomes 2, so the BimPlus values are
            // in millimetres and milliradians.
            this.CreateMap<DeformationMagnitude1D, BimPlusDeformationMagnitude1D>()
                //Length mapping to Millimeter
                .ForMember(x=>x.Ux,opt=>opt.MapFrom(x=>x.Ux.Millimeters))
                .ForMember(x => x.Uy, opt => opt.MapFrom(x => x.Uy.Millimeters))
                .ForMember(x => x.Uz, opt => opt.MapFrom(x => x.Uz.Millimeters))
                .ForMember(x => x.UTotal, opt => opt.MapFrom(x => x.UTotal.Millimeters))
                //Angle mapping Radiant to Miliradiant
                .ForMember(x => x.Fix, opt => opt.MapFrom(x => x.Fix.Milliradians))
                .ForMember(x => x.Fiy, opt => opt.MapFrom(x => x.Fiy.Milliradians))
                .ForMember(x => x.Fiz, opt => opt.MapFrom(x => x.Fiz.Milliradians));


            // Written out by hand instead of with ReverseMap because the numbers must be turned
            // back into quantities; a Uy of 2.5 becomes Length.FromMillimeters(2.5), that is
            // 0.0025 m, which undoes the map above.
            this.CreateMap<BimPlusDeformationMagnitude1D, DeformationMagnitude1D>()
                //Length mapping Millimeter to Length
                .ForMember(x => x.Ux, opt => opt.MapFrom(x => Length.FromMillimeters(x.Ux)))
                .ForMember(x => x.Uy, opt => opt.MapFrom(x => Length.FromMillimeters(x.Uy)))
                .ForMember(x => x.Uz, opt => opt.MapFrom(x => Length.FromMillimeters(x.Uz)))
                .ForMember(x => x.UTotal, opt => opt.MapFrom(x => Length.FromMillimeters(x.UTotal)))
                //Angle mapping Miliradiant to Radiant
                .ForMember(x => x.Fix, opt => opt.MapFrom(x => Angle.FromMilliradians(x.Fix)))
                .ForMember(x => x.Fiy, opt => opt.MapFrom(x => Angle.FromMilliradians(x.Fiy)))
                .ForMember(x => x.Fiz, opt => opt.MapFrom(x => Angle.FromMilliradians(x.Fiz)));



            this.CreateMap<ReinforcementDesignMagnitude1D, BimPlusReinforcementDesignMagnitude1D>().ReverseMap();
            #endregion //ResultMagnitude

        }
        #endregion //Constructor
    }
}
