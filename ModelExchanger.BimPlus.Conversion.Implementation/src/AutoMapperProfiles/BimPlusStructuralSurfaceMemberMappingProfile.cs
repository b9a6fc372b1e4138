/*
 * Registers the AutoMapper maps between analysis surface members and the platform's
 * constant-thickness surface record. A map to the abstract platform type goes through
 * StructuralSurfaceMemberTypeConverter, which chooses the concrete record; the direct maps then
 * fill the fields. Export writes the first thickness and both Z eccentricities in millimetres and
 * the area in square metres. It writes edges as ';'-separated node and shape strings, and the
 * material and internal nodes as names. Import reverses these steps: the curves resolver rebuilds
 * the edges, and the material and internal nodes are looked up again in the mapping context by
 * name.
 */
using AutoMapper;
using GarveNor;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.Base;
using ModelExchanger.AnalysisDataModel.Libraries;
using System.Globalization;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// This mapping profile contains mappings between structural analysis <see cref="StructuralSurfaceMember"/> of constant
    /// thickness and BimPlus <see cref="BimPlusStructuralSurfaceMember"/>; the varying ones are in
    /// <see cref="BimPlusStructuralSurfaceMemberVaryingMappingProfile"/>.
    /// </summary>
    public sealed class BimPlusStructuralSurfaceMemberMappingProfile : Profile
    {
        /// <summary>
        /// A thickness of 0.2 m goes out as Thickness1 = 200 and comes back as a MemberThickness
        /// built from 200 mm alone, because Distribution is written but not read here. On import,
        /// Type takes the Type string if it is set. Otherwise a missing TypeOld gives a default, a
        /// TypeOld other than Other gives that enum value, and Other takes its text from
        /// TypeOtherOld. Area is written explicitly in square metres, unlike the by-name Area map
        /// in mm². It is never read, so it keeps the destination's default. The platform id, state
        /// and topology name are not written.
        /// </summary>
        public BimPlusStructuralSurfaceMemberMappingProfile()
        {
            // A surface goes to the constant or the varying platform type by its thickness.
            this.CreateMap<StructuralSurfaceMember, BimPlusStructuralSurfaceMemberAbstract>()
                .ConvertUsing<StructuralSurfaceMemberTypeConverter>();

            // Forward direction, as for varying surfaces but with one thickness; the edges go out
            // as node names and shapes for the curves resolver.
            this.CreateMap<StructuralSurfaceMember, BimPlusStructuralSurfaceMember>()
                .ForMember(m => m.BimPlusId, opt => opt.Ignore())
                .ForMember(m => m.State, opt => opt.Ignore())
                .ForMember(m => m.TopologyName, opt => opt.Ignore())
                .ForMember(bimPlusSurface => bimPlusSurface.Distribution, opt => opt.MapFrom(surface => surface.Thickness.Distribution))
                .ForMember(bimPlusSurface => bimPlusSurface.Thickness1, opt => opt.MapFrom(surface => surface.Thickness.ThicknessFirst.Millimeters))
                .ForMember(bimPlusSurface => bimPlusSurface.EccentricityEz, opt => opt.Ignore())
                .ForMember(bimPlusSurface => bimPlusSurface.AnalysisEccentricityZ, opt => opt.MapFrom(src => src.AnalysisEccentricityZ.Millimeters))
                .ForMember(bimPlusSurface => bimPlusSurface.StructuralEccentricityZ, opt => opt.MapFrom(src => src.StructuralEccentricityZ.Millimeters))
                .ForMember(bimPlusSurface => bimPlusSurface.Nodes, opt => opt.MapFrom(surface => surface.Edges.GetNodesListFromCurves(';')))
                .ForMember(bimPlusSurface => bimPlusSurface.Shapes, opt => opt.MapFrom(surface => surface.Edges.GetShapesListFromCurves(';')))
                .ForMember(bimPlusSurface => bimPlusSurface.MaterialName, opt => opt.MapFrom(surface => surface.Material.Name))
                .ForMember(bimPlusSurface => bimPlusSurface.TypeOld, opt => opt.Ignore())
                .ForMember(bimPlusSurface => bimPlusSurface.TypeOtherOld, opt => opt.Ignore())
                .ForMember(bimPlusSurface => bimPlusSurface.Type, opt => opt.MapFrom(analysisObject => analysisObject.Type.ToString()))
                .ForMember(bimPlusSurface => bimPlusSurface.ColorString, opt => opt.MapFrom(surface => surface.Color != null ? $"#{surface.Color.Value:X}" : null))
                .ForMember(bimPlusSurface => bimPlusSurface.Material, opt => opt.MapFrom((surface, destination, material, context) => context.GetReferenceObject<BimPlusStructuralMaterial>(surface.Material.Name)))
                .ForMember(bimPlusSurface => bimPlusSurface.InternalNodes, opt => opt.MapFrom(analysisObject => string.Join(";", analysisObject.InternalNodes.Select(node => node.Name))))
                .ForMember(m => m.Area, opt => opt.MapFrom(source => source.Area.SquareMeters))
                .AddDestinationItemToDictionary();

            // Reverse direction: the area keeps its default, as for varying surfaces; edges come
            // from the curves resolver and the LCS adjustment from its flat fields.
            this.CreateMap<BimPlusStructuralSurfaceMember, StructuralSurfaceMember>()
                .ForMember(surface => surface.Type, opt => opt.MapFrom(src => !string.IsNullOrWhiteSpace(src.Type) ? new FlexibleEnum<Member2DType>(src.Type)
                    : src.TypeOld == null ? new FlexibleEnum<Member2DType>()
                    : src.TypeOld.Value != Member2DType.Other ? new FlexibleEnum<Member2DType>(src.TypeOld.Value) : new FlexibleEnum<Member2DType>(src.TypeOtherOld)))
                .ForMember(dest => dest.Thickness, opt => opt.MapFrom(src => new MemberThickness<StructuralPointConnection>(Length.FromMillimeters(src.Thickness1))))
                .ForMember(surface => surface.AnalysisEccentricityZ, opt => opt.MapFrom(src => Length.FromMillimeters(src.AnalysisEccentricityZ)))
                .ForMember(surface => surface.StructuralEccentricityZ, opt => opt.MapFrom(src => Length.FromMillimeters(src.StructuralEccentricityZ)))
                .ForMember(dest => dest.Material, opt => opt.MapFrom((bimPlusSurface, destination, material, context) => context.GetReferenceObject<StructuralMaterial>(bimPlusSurface.MaterialName)))
                .ForMember(surface => surface.Edges, opt => opt.MapFrom<BimPlusStructuralMemberToCurvesResolver<StructuralPointConnection>>())
                .ForMember(surface => surface.Color, opt => opt.MapFrom(bimPlusSurface => string.IsNullOrWhiteSpace(bimPlusSurface.ColorString) ? (uint?)null : uint.Parse(bimPlusSurface.ColorString.Substring(1), NumberStyles.HexNumber)))
                .ForMember(surface => surface.LCSAdjustment, opt => opt.MapFrom(src => new LCSAdjustment<Member2DLCSType>(src.LCSAdjustmentLCS)
                {
                    Rotation = Angle.FromDegrees(src.LCSAdjustmentRotation),
                    X = src.LCSAdjustmentX.HasValue ? Length.FromMeters(src.LCSAdjustmentX.Value) : (Length?)null,
                    Y = src.LCSAdjustmentY.HasValue ? Length.FromMeters(src.LCSAdjustmentY.Value) : (Length?)null,
                    Z = src.LCSAdjustmentZ.HasValue ? Length.FromMeters(src.LCSAdjustmentZ.Value) : (Length?)null
                }))
                .ForMember(surface => surface.InternalNodes, opt => opt.MapFrom((source, destination, nodes, context) => string.IsNullOrWhiteSpace(source.InternalNodes) ? new StructuralPointConnection[0] : source.InternalNodes.Split(';').Select(name => context.GetReferenceObject<StructuralPointConnection>(name.Trim())).ToArray()))
                .ForMember(m => m.Area, opt => opt.Ignore())
                .AddDestinationItemToDictionary();
        }
    }
}
