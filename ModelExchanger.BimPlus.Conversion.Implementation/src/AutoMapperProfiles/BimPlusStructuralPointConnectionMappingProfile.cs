/*
 * Registers AutoMapper maps both ways between the analysis-model structural point connection and
 * its BimPlus counterpart, each chained with the same extension call.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusStructuralPointConnectionMappingProfile : Profile
    {
        public BimPlusStructuralPointConnectionMappingProfile()
        {
            CreateMap<StructuralPointConnection, BimPlusStructuralPointConnection>()
                .AddDestinationItemToDictionary<StructuralPointConnection, BimPlusStructuralPointConnection>();

            // Reverse map; without it AutoMapper throws when mapping a BimPlus connection back.
            CreateMap<BimPlusStructuralPointConnection, StructuralPointConnection>()
                .AddDestinationItemToDictionary<BimPlusStructuralPointConnection, StructuralPointConnection>();
        }
    }
}
