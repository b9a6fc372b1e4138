using AutoMapper;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <seealso cref="AutoMapper.Profile" />
    public sealed class BimPlusStructuralStoreyMappingProfile : Profile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusStructuralStoreyMappingProfile"/> class.
        /// </summary>
        public BimPlusStructuralStoreyMappingProfile()
        {
            // Storeys map member by member both ways; a property added on only one side stays
            // unmapped.
            CreateMap<StructuralStorey, BimPlusStructuralStorey>();
            CreateMap<BimPlusStructuralStorey, StructuralStorey>();
        }
    }
}
