/*
 * AutoMapper profile that converts rigid cross connections between the analysis model and their
 * Excel rows. Forward, the two linked curve members become a two-element array of their names. In
 * reverse, each name is resolved back to a curve member through the mapping context.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using SAF.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    /// <inheritdoc />
    public sealed class RelConnectsRigidCrossProfile : Profile
    {
        /// <inheritdoc />
        public RelConnectsRigidCrossProfile()
        {
            // The array order is the contract: index 0 holds the master member and index 1 the
            // slave. The reverse map reads those exact positions, so an Excel row needs at least
            // two names, with the master first.
            CreateMap<RelConnectsRigidCross, ExcelRelConnectsRigidCross>()
                .ForMember(destination => destination.Members,
                    options => options.MapFrom(source => new[]
                    {
                        source.Member1DMaster.Name,
                        source.Member1DSlave.Name
                    }))
                .ReverseMap()
                .ForMember(destination => destination.Member1DMaster,
                    opt => opt.MapFrom((source, destination, member, context) =>
                        context.GetReferenceObject<StructuralCurveMember>(source.Members[0])))
                .ForMember(destination => destination.Member1DSlave,
                    opt => opt.MapFrom((source, destination, member, context) =>
                        context.GetReferenceObject<StructuralCurveMember>(source.Members[1])));
        }
    }
}
