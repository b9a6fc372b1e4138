/*
 * AutoMapper profile that converts rigid links to Excel rows and back. A link's node collection is
 * stored as an array of node names. On import, the names are resolved back to point connections
 * through the mapping context.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using SAF.DataAccess.Models.StructuralElements;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    /// <inheritdoc />
    public sealed class RelConnectsRigidLinkProfile : Profile
    {
        /// <inheritdoc />
        public RelConnectsRigidLinkProfile()
        {
            // The name-to-object lookup is delegated to GetReferenceObjects on the context. The
            // reverse mapping therefore depends on those nodes being available to that lookup.
            CreateMap<RelConnectsRigidLink, ExcelRelConnectsRigidLink>()
                .ForMember(excel => excel.Nodes, options => options.MapFrom(src => src.Nodes.Select(node => node.Name).ToArray()))
                .ReverseMap()
                .ForMember(core => core.Nodes, opt => opt.MapFrom<IEnumerable<StructuralPointConnection>>((src, dst, member, context) => context.GetReferenceObjects<StructuralPointConnection>(src.Nodes)));
        }
    }
}
