/*
 * Registers the AutoMapper maps that turn an analysis-model curve member into the platform record
 * and back, plus the map for the structured LCS adjustment. Export flattens the member's curve
 * list into ';'-separated node and shape strings and the begin and end node names. It writes
 * eccentricities as plain millimetre numbers and writes the cross-section, internal nodes and
 * varying definition as names. Import rebuilds the curves with the curves resolver and looks each
 * named object up again in the mapping context. Members not listed here are left to AutoMapper's
 * by-name mapping.
 */
using AutoMapper;
using GarveNor;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using System.Globalization;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// Maps beams and columns in both directions between the analysis model and the storage format,
    /// as the rib profile does for ribs. Linked cross-sections and nodes are resolved by name through
    /// the mapping context; eccentricities travel in millimetres.
    /// </summary>
    public sealed class BimPlusStructuralCurveMemberMappingProfile : Profile
    {
        /// <summary>
        /// The two maps must stay symmetric for a round trip. Each eccentricity written as
        /// Millimeters is read back with Length.FromMillimeters, and internal nodes joined with ';'
        /// are split on ';' with each name trimmed. A blank internal-node string gives an empty
        /// array, and a blank colour string gives null. On import, Type prefers the Type string,
        /// then the enum TypeOld, then a default FlexibleEnum. Export ignores TypeOld, so only the
        /// string is written. The LCS adjustment is rebuilt from flat fields in degrees and metres,
        /// and each missing X, Y or Z stays null. BucklingLength is not read.
        /// </summary>
        public BimPlusStructuralCurveMemberMappingProfile()
        {
            // Analysis model to storage. The node list and segment shapes are written so that the
            // curves resolver can rebuild the curves on import; the structured LCS adjustment is
            // kept for the geometry and its flat fields for the attributes.
            CreateMap<LCSAdjustment<CurveLCSType>, BimPlusLCSAdjustment<CurveLCSType>>();
            // Curves is read at index 0 and at Count - 1, so a member needs at least one curve.
            // For example, with curves N1→N2 and N2→N3, BeginNode is "N1", EndNode is "N3", and
            // GeometricalShape comes from the first curve only. An eccentricity of 0.025 m goes
            // out as 25. Colour 0xFF8000 is written as "#FF8000". The X format drops leading
            // zeros, so 0x0000FF becomes "#FF", which the reverse map parses back to 255. The old
            // type fields and EccentricityEy/Ez are left unset. A null arbitrary definition writes
            // a null name.
            CreateMap<StructuralCurveMember, BimPlusStructuralCurveMember>()
                .ForMember(member => member.CrossSection, opt => opt.MapFrom((source, member, crossSection, ctx) => ctx.GetReferenceObject<BimPlusStructuralCrossSection>(source.CrossSection.Name)))
                .ForMember(member => member.Nodes, opt => opt.MapFrom(src => src.Curves.GetNodesListFromCurves(';')))
                .ForMember(member => member.Segments, opt => opt.MapFrom(src => src.Curves.GetShapesListFromCurves(';')))
                .ForMember(member => member.BeginNode, opt => opt.MapFrom(src => src.Curves[0].NodeStart.Name))
                .ForMember(member => member.EndNode, opt => opt.MapFrom(src => src.Curves[src.Curves.Count - 1].NodeEnd.Name))
                .ForMember(member => member.GeometricalShape, opt => opt.MapFrom(src => src.Curves[0].GeometricalShape))
                .ForMember(member => member.Type, opt => opt.MapFrom(src => src.Type.ToString()))
                .ForMember(member => member.TypeOld, opt => opt.Ignore())
                .ForMember(member => member.TypeOldOther, opt => opt.Ignore())
                .ForMember(member => member.EccentricityEy, opt => opt.Ignore())
                .ForMember(member => member.EccentricityEz, opt => opt.Ignore())
                .ForMember(member => member.AnalysisEccentricityYBegin, opt => opt.MapFrom(src => src.AnalysisEccentricityYBegin.Millimeters))
                .ForMember(member => member.AnalysisEccentricityYEnd, opt => opt.MapFrom(src => src.AnalysisEccentricityYEnd.Millimeters))
                .ForMember(member => member.AnalysisEccentricityZBegin, opt => opt.MapFrom(src => src.AnalysisEccentricityZBegin.Millimeters))
                .ForMember(member => member.AnalysisEccentricityZEnd, opt => opt.MapFrom(src => src.AnalysisEccentricityZEnd.Millimeters))
                .ForMember(member => member.StructuralEccentricityYBegin, opt => opt.MapFrom(src => src.StructuralEccentricityYBegin.Millimeters))
                .ForMember(member => member.StructuralEccentricityYEnd, opt => opt.MapFrom(src => src.StructuralEccentricityYEnd.Millimeters))
                .ForMember(member => member.StructuralEccentricityZBegin, opt => opt.MapFrom(src => src.StructuralEccentricityZBegin.Millimeters))
                .ForMember(member => member.StructuralEccentricityZEnd, opt => opt.MapFrom(src => src.StructuralEccentricityZEnd.Millimeters))
                .ForMember(member => member.ColorString, opt => opt.MapFrom(src => src.Color != null ? $"#{src.Color.Value:X}" : null))
                .ForMember(member => member.InternalNodes, opt => opt.MapFrom(src => string.Join(";", src.InternalNodes.Select(node => node.Name))))
                .ForMember(member => member.ArbitraryDefinitionName, opt => opt.MapFrom(src => src.ArbitraryDefinition != null ? src.ArbitraryDefinition.Name : null))
                .AddDestinationItemToDictionary();

            // Storage to analysis model, the reverse of the above.
            CreateMap<BimPlusStructuralCurveMember, StructuralCurveMember>()
                .ForMember(member => member.Curves, opt => opt.MapFrom<BimPlusStructuralMemberToCurvesResolver<StructuralPointConnection>>())
                .ForMember(member => member.CrossSection, opt => opt.MapFrom((source, d, m, context) => context.GetDerivedReferenceObject<StructuralCrossSection>(source.CrossSectionName)))
                .ForMember(member => member.Type, opt => opt.MapFrom(src => !string.IsNullOrWhiteSpace(src.Type) ? new FlexibleEnum<Member1DType>(src.Type)
                    : src.TypeOld != null ? new FlexibleEnum<Member1DType>(src.TypeOld.Value) : new FlexibleEnum<Member1DType>()))
                .ForMember(member => member.LCSAdjustment, opt => opt.MapFrom(src => new LCSAdjustment<CurveLCSType>(src.LCSAdjustmentLCS)
                {
                    Rotation = Angle.FromDegrees(src.LCSAdjustmentRotation),
                    X = src.LCSAdjustmentX.HasValue ? Length.FromMeters(src.LCSAdjustmentX.Value) : (Length?)null,
                    Y = src.LCSAdjustmentY.HasValue ? Length.FromMeters(src.LCSAdjustmentY.Value) : (Length?)null,
                    Z = src.LCSAdjustmentZ.HasValue ? Length.FromMeters(src.LCSAdjustmentZ.Value) : (Length?)null
                }))
                .ForMember(member => member.AnalysisEccentricityYBegin, opt => opt.MapFrom(src => Length.FromMillimeters(src.AnalysisEccentricityYBegin)))
                .ForMember(member => member.AnalysisEccentricityYEnd, opt => opt.MapFrom(src => Length.FromMillimeters(src.AnalysisEccentricityYEnd)))
                .ForMember(member => member.AnalysisEccentricityZBegin, opt => opt.MapFrom(src => Length.FromMillimeters(src.AnalysisEccentricityZBegin)))
                .ForMember(member => member.AnalysisEccentricityZEnd, opt => opt.MapFrom(src => Length.FromMillimeters(src.AnalysisEccentricityZEnd)))
                .ForMember(member => member.StructuralEccentricityYBegin, opt => opt.MapFrom(src => Length.FromMillimeters(src.StructuralEccentricityYBegin)))
                .ForMember(member => member.StructuralEccentricityYEnd, opt => opt.MapFrom(src => Length.FromMillimeters(src.StructuralEccentricityYEnd)))
                .ForMember(member => member.StructuralEccentricityZBegin, opt => opt.MapFrom(src => Length.FromMillimeters(src.StructuralEccentricityZBegin)))
                .ForMember(member => member.StructuralEccentricityZEnd, opt => opt.MapFrom(src => Length.FromMillimeters(src.StructuralEccentricityZEnd)))
                .ForMember(member => member.Color, opt => opt.MapFrom(src => string.IsNullOrWhiteSpace(src.ColorString) ? (uint?)null : uint.Parse(src.ColorString.Substring(1), NumberStyles.HexNumber)))
                .ForMember(member => member.InternalNodes, opt => opt.MapFrom((source, destination, nodes, context) => string.IsNullOrWhiteSpace(source.InternalNodes) ? new StructuralPointConnection[0] : source.InternalNodes.Split(';').Select(name => context.GetReferenceObject<StructuralPointConnection>(name.Trim())).ToArray()))
                .ForMember(member => member.ArbitraryDefinition, opt => opt.MapFrom((source, d, m, context) => context.SafeGetReferenceObject<StructuralCurveMemberVarying>(source.ArbitraryDefinitionName)))
                .ForMember(member => member.BucklingLength, opt => opt.Ignore())
                .AddDestinationItemToDictionary();
        }
    }
}
