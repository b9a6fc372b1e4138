/*
 * Sets up the topmost result and magnitude maps in both directions, so a value typed as the shared
 * base can be mapped and AutoMapper picks the 0D or 1D map from its runtime type.
 */
using AutoMapper;

using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD;

using ModelExchanger.BimPlus.DataAccess.Models.Results;
using ModelExchanger.BimPlus.DataAccess.Models.Results.OneD;
using ModelExchanger.AnalysisDataModel.Results.ZeroD;
using ModelExchanger.BimPlus.DataAccess.Models.Results.ZeroD;
using ModelExchanger.AnalysisDataModel.Results.ZeroD.Magnitudes;
using ModelExchanger.BimPlus.DataAccess.Models.Results.ZeroD.Magnitudes;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;
using ModelExchanger.BimPlus.DataAccess.Models.Results.OneD.Magnitudes;
using ModelExchanger.Shared.Models.Results;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.Results
{
    public class BimPlusResultsBaseProfile:Profile
    {
        #region Constructor
        public BimPlusResultsBaseProfile()
        {
            #region Results

            // The Result1DBase pair and the maps derived from it are defined in
            // BimPlusResults1DProfile, so that profile has to be in the same mapper configuration
            // for this hand-off to reach them.
            this.CreateMap<ResultBase, BimPlusResultBase>()
                .Include<Result0DBase, BimPlusResult0DBase>()
                .Include<Result1DBase, BimPlusResult1DBase>()
                .ReverseMap();

            this.CreateMap<IMagnitude, IBimPlusMagnitude>()
                .Include<IMagnitude0D, IBimPlusMagnitude0D>()
                .Include<IMagnitude1D, IBimPlusMagnitude1D>()
                .ReverseMap();
            #endregion //Results
        }
        #endregion //Constructor

    }
}
