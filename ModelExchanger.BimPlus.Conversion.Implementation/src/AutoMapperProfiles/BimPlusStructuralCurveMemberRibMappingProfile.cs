/*
 * Converts structural curve-member ribs between the analysis model and the BimPlus storage model
 * in both directions, as two AutoMapper maps built in the constructor. Storage holds lengths as
 * millimetre doubles and the analysis model holds them as UnitsNet lengths; the two private
 * overloads convert the four width members each way. Linked objects such as the cross-section, the
 * surface member and the internal nodes are stored by name and looked up by name through the
 * mapping context's reference helpers.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System.Globalization;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// Both maps are declared in the constructor, so they exist as soon as the profile is added to
    /// an AutoMapper configuration, and the width members survive a round trip because each
    /// direction uses the matching millimetre overload.
    /// </summary>
    public sealed class BimPlusStructuralCurveMemberRibMappingProfile : Profile
    {
        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusStructuralCurveMemberRibMappingProfile" /> class.
        /// </summary>
        public BimPlusStructuralCurveMemberRibMappingProfile()
        {
            // Analysis model to storage. Member2D is split by thickness distribution: a NotVarying
            // surface fills Member2D and Member2DName, and any other distribution fills
            // Member2DVarying and Member2DVaryingName, so only one of the pairs is set. The begin
            // node, end node and shape come from the first curve only, and Nodes and Segments list
            // the curves' node names and shapes for the curves resolver. The colour is written as "#" plus uppercase hex without zero padding,
            // so 0xFF0000 gives "#FF0000" and 255 gives "#FF". Internal node names are joined with
            // ";", and no nodes gives an empty string.
            CreateMap<StructuralCurveMemberRib, BimPlusStructuralCurveMemberRib>()
                .ForMember(rib => rib.WidthLeftForCheckLength, opt => opt.MapFrom(rib => ConvertMillimeters(rib.WidthLeftForCheckLength)))
                .ForMember(rib => rib.WidthRightForCheckLength, opt => opt.MapFrom(rib => ConvertMillimeters(rib.WidthRightForCheckLength)))
                .ForMember(rib => rib.WidthLeftForForcesLength, opt => opt.MapFrom(rib => ConvertMillimeters(rib.WidthLeftForForcesLength)))
                .ForMember(rib => rib.WidthRightForForcesLength, opt => opt.MapFrom(rib => ConvertMillimeters(rib.WidthRightForForcesLength)))
                .ForMember(rib => rib.CrossSection, opt => opt.MapFrom((source, rib, member, ctx) => ctx.GetReferenceObject<BimPlusStructuralCrossSection>(source.CrossSection.Name)))
                .ForMember(rib => rib.Member2D, opt => opt.MapFrom((source, rib, member, ctx) => source.Member2D.Thickness.Distribution== SurfaceDistributionVarying.Constant ? ctx.GetReferenceObject<BimPlusStructuralSurfaceMember>(source.Member2D?.Name) : null))
                .ForMember(rib => rib.Member2DName, opt => opt.MapFrom(rib => rib.Member2D.Thickness.Distribution == SurfaceDistributionVarying.Constant ? rib.Member2D.Name : null))
                .ForMember(rib => rib.Member2DVarying, opt => opt.MapFrom((source, rib, member, ctx) => source.Member2D.Thickness.Distribution != SurfaceDistributionVarying.Constant ? ctx.GetReferenceObject<BimPlusStructuralSurfaceMemberVarying>(source.Member2D.Name) : null))
                .ForMember(rib => rib.Member2DVaryingName, opt => opt.MapFrom(rib => rib.Member2D.Thickness.Distribution != SurfaceDistributionVarying.Constant ? rib.Member2D.Name : null))
                .ForMember(rib => rib.Nodes, opt => opt.MapFrom(src => src.Curves.GetNodesListFromCurves(';')))
                .ForMember(rib => rib.Segments, opt => opt.MapFrom(src => src.Curves.GetShapesListFromCurves(';')))
                .ForMember(rib => rib.BeginNode, opt => opt.MapFrom(src => src.Curves[0].NodeStart.Name))
                .ForMember(rib => rib.EndNode, opt => opt.MapFrom(src => src.Curves[0].NodeEnd.Name))
                .ForMember(rib => rib.GeometricalShape, opt => opt.MapFrom(src => src.Curves[0].GeometricalShape))
                .ForMember(rib => rib.ColorString, opt => opt.MapFrom(rib => rib.Color != null ? $"#{rib.Color.Value:X}" : null))
                .ForMember(rib => rib.EccentricityEz, opt => opt.MapFrom(analysisObject => analysisObject.EccentricityEz.Millimeters))
                .ForMember(rib => rib.InternalNodes, opt => opt.MapFrom(analysisObject => string.Join(";", analysisObject.InternalNodes.Select(node => node.Name))));

            // Storage back to the analysis model, where the curves are rebuilt by the curves
            // resolver from the stored node and segment lists. Member2D uses the varying name when
            // it is not blank and falls back to the plain name otherwise, so a rib written by the
            // first map finds its surface either way. The colour drops its first character and
            // parses the rest as hex, so "#FF0000" gives 16711680, and a blank string gives null.
            // Internal nodes are split on ";" and trimmed before lookup, so "N1; N2" yields the
            // nodes named "N1" and "N2", and a blank string yields an empty array.
            CreateMap<BimPlusStructuralCurveMemberRib, StructuralCurveMemberRib>()
                .ForMember(rib => rib.Curves, rib => rib.MapFrom<BimPlusStructuralMemberToCurvesResolver<StructuralPointConnection>>())
                .ForMember(rib => rib.WidthLeftForCheckLength,opt=> opt.MapFrom(rib=>ConvertMillimeters(rib.WidthLeftForCheckLength)))
                .ForMember(rib => rib.WidthRightForCheckLength, opt => opt.MapFrom(rib => ConvertMillimeters(rib.WidthRightForCheckLength)))
                .ForMember(rib => rib.WidthLeftForForcesLength, opt => opt.MapFrom(rib => ConvertMillimeters(rib.WidthLeftForForcesLength)))
                .ForMember(rib => rib.WidthRightForForcesLength, opt => opt.MapFrom(rib => ConvertMillimeters(rib.WidthRightForForcesLength)))
                .ForMember(rib => rib.Member2D, opt => opt.MapFrom((source, dest, member, context) =>     {                        string v = string.IsNullOrWhiteSpace(source.Member2DVaryingName) ? source.Member2DName : source.Member2DVaryingName; return context.SafeGetReferenceObject<StructuralSurfaceMember>(v);    }))
                .ForMember(rib => rib.CrossSection, opt => opt.MapFrom((source, d, m, context) => context.GetDerivedReferenceObject<StructuralCrossSection>(source.CrossSectionName)))
                .ForMember(rib => rib.Color, opt => opt.MapFrom(rib => string.IsNullOrWhiteSpace(rib.ColorString) ? (uint?)null : uint.Parse(rib.ColorString.Substring(1), NumberStyles.HexNumber)))
                .ForMember(rib => rib.BucklingLength, opt => opt.Ignore())
                .ForMember(rib => rib.EccentricityEz, opt => opt.MapFrom(analysisObject => Length.FromMillimeters(analysisObject.EccentricityEz)))
                .ForMember(rib => rib.InternalNodes, opt => opt.MapFrom((source, destination, member, context) => string.IsNullOrWhiteSpace(source.InternalNodes) ? new StructuralPointConnection[0] : source.InternalNodes.Split(';').Select(name => context.GetReferenceObject<StructuralPointConnection>(name.Trim())).ToArray()))
                .ForMember(rib => rib.BucklingLength, opt => opt.MapFrom(m => "Default"));
        }
        #endregion

        #region helpers
        /// <summary>
        /// Converts millimeters
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="double?"/>.
        /// </returns>
        private static double? ConvertMillimeters(Length? value)
        {
            // Used by the analysis-to-storage map, where the argument is a Length? and overload
            // resolution picks this version. A null length stays null, and any other value is read
            // in millimetres, so 1.5 m gives 1500.
            return value?.Millimeters;
        }
        /// <summary>
        /// Converts millimeters
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="Length?"/>.
        /// </returns>
        private static Length? ConvertMillimeters(double? value)
        {
            // Used by the storage-to-analysis map, where the argument is a double? and overload
            // resolution picks this version. A stored 1500 becomes a Length of 1500 mm, which
            // reverses the other overload. A null value gives a null Length, so a width that was
            // never set stays unset.
            return value == null ? (Length?)null : Length.FromMillimeters(value.Value);
        }

        #endregion
    }
}
