/*
 * Registers two-way AutoMapper maps between the analysis-model surface action distribution and its
 * BimPlus form. Edges, and the names of the loaded 1D members, are flattened into ';'-separated
 * strings. On the way back, edges are rebuilt by a member resolver and members are looked up by
 * name through the mapping context. The flat BimPlus LCS adjustment fields are regrouped into one
 * adjustment object.
 */
using System;
using AutoMapper;
using GarveNor.Extensions;
using System.Linq;
using UnitsNet;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <seealso cref="AutoMapper.Profile" />
    public sealed class BimPlusStructuralSurfaceActionDistributionMappingProfile : Profile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusStructuralSurfaceActionDistributionMappingProfile"/> class.
        /// </summary>
        public BimPlusStructuralSurfaceActionDistributionMappingProfile()
        {
            // Edge curves are written twice, once as a ';'-separated node list and once as a
            // ';'-separated shape list. LoadAppliedTo joins the member names, so members named B1
            // and B2 give "B1;B2".
            CreateMap<StructuralSurfaceActionDistribution, BimPlusStructuralSurfaceActionDistribution>()
                .ForMember(dest => dest.Nodes, opt => { opt.MapFrom(src => src.Edges.GetNodesListFromCurves(';')); })
                .ForMember(dest => dest.EdgesString, opt => { opt.MapFrom(src => src.Edges.GetShapesListFromCurves(';')); })
                .ForMember(dest => dest.LoadAppliedTo, opt => { opt.MapFrom(src => string.Join(";", src.Members1D.Select(x => x.Name))); });

            // Edges come from the curve resolver. The LCS adjustment treats the stored X, Y and Z
            // values as meters and the rotation as degrees, and it keeps the stored LCS type.
            CreateMap<BimPlusStructuralSurfaceActionDistribution, StructuralSurfaceActionDistribution>()
                .ForMember(dest => dest.Edges,
                    opt => { opt.MapFrom<BimPlusStructuralMemberToCurvesResolver<StructuralPointConnection>>(); })
                .ForMember(dest => dest.Members1D, opt => { 
                    // Empty segments are dropped, so "B1;;B2" produces two name lookups. A null
                    // LoadAppliedTo leaves Members1D null rather than an empty array.
                    opt.MapFrom((bimPlusObject, analysisObject, members, context) => bimPlusObject.LoadAppliedTo?.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(name => context.GetReferenceObject<StructuralCurveMember>(name)).ToArray());
                })
                .ForMember(dest => dest.LCSAdjustment,
                    opt => { opt.MapFrom(src => new LCSAdjustment<Member2DLCSType>(src.LCSAdjustmentLCS)
                    {
                        X = Length.FromMeters(src.LCSAdjustmentX), Y = Length.FromMeters(src.LCSAdjustmentY), Z = Length.FromMeters(src.LCSAdjustmentZ), Rotation = Angle.FromDegrees(src.LCSAdjustmentRotation)
                    }); });
        }
    }
}
