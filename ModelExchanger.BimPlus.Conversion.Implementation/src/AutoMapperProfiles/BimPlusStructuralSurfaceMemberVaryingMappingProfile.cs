/*
 * Converts surface members in both directions between the analysis model's StructuralSurfaceMember
 * and the BimPlus varying-thickness surface record. The outbound map flattens rich values into
 * primitives: lengths become millimetre doubles, area becomes square metres, edges become
 * ';'-separated node and shape strings, the type becomes its string form and the colour becomes a
 * '#'-prefixed hex string. The inbound map reverses these, rebuilding thickness through
 * MapThickness and the type through MapType, and it resolves materials and points by name through
 * the AutoMapper resolution context. Both maps end with AddDestinationItemToDictionary.
 */
using AutoMapper;
using GarveNor;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.Base;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using System;
using System.Globalization;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// This mapping profile contains mappings between structural analysis <see cref="StructuralSurfaceMember"/> and BimPlus <see cref="BimPlusStructuralSurfaceMemberVarying"/>
    /// </summary>
    public sealed class BimPlusStructuralSurfaceMemberVaryingMappingProfile : Profile
    {
        #region Constructor

        /// <summary>
        /// Registers both directions of the mapping; members passed to Ignore keep whatever value
        /// the destination object gets by default.
        /// </summary>
        public BimPlusStructuralSurfaceMemberVaryingMappingProfile()
        {
            // Outbound map. Thicknesses are read from Length values in millimetres, so a 0.25 m
            // first thickness becomes Thickness1 = 250. Optional second and third thicknesses and
            // plane points map to null when absent. The BimPlus material and the three point
            // objects are looked up in the context by the same names written into MaterialName and
            // Point1Name to Point3Name. Colour uses uppercase hex without padding, so 255 becomes
            // "#FF". InternalNodes joins node names with ';', so nodes N1 and N2 give "N1;N2".
            this.CreateMap<StructuralSurfaceMember, BimPlusStructuralSurfaceMemberVarying>()
                //set bimplusid to default
                .ForMember(m => m.BimPlusId, opt => opt.Ignore())
                //set state to default
                .ForMember(m => m.State, opt => opt.Ignore())
                // set topology name to default
                .ForMember(m => m.TopologyName, opt => opt.Ignore())
                //map distribution of analysis surface to distributionVarying of the BimPlusStructuralSurfaceMember
                .ForMember(bimPlusSurface => bimPlusSurface.Distribution, opt => opt.MapFrom(surface => surface.Thickness.Distribution))
                //map thickness one to analysis surface
                .ForMember(bimPlusSurface => bimPlusSurface.Thickness1, opt => opt.MapFrom(surface => surface.Thickness.ThicknessFirst.Millimeters))
                //map thickness two to analysis surface if has value
                .ForMember(bimPlusSurface => bimPlusSurface.Thickness2, opt => opt.MapFrom(surface => surface.Thickness.ThicknessSecond.HasValue ? surface.Thickness.ThicknessSecond.Value.Millimeters : (double?)null))
                //map thickness three to analysis surface if has value
                .ForMember(bimPlusSurface => bimPlusSurface.Thickness3, opt => opt.MapFrom(surface => surface.Thickness.ThicknessThird.HasValue ? surface.Thickness.ThicknessThird.Value.Millimeters : (double?)null))
                //EccentricityEz=z and AnalysisEccentricity is the same the value given for the surface
                .ForMember(bimPlusSurface => bimPlusSurface.EccentricityEz, opt => opt.Ignore())
                .ForMember(bimPlusSurface => bimPlusSurface.AnalysisEccentricityZ, opt => opt.MapFrom(src => src.AnalysisEccentricityZ.Millimeters))
                .ForMember(bimPlusSurface => bimPlusSurface.StructuralEccentricityZ, opt => opt.MapFrom(src => src.StructuralEccentricityZ.Millimeters))
                //map the edges as node names and shapes
                .ForMember(bimPlusSurface => bimPlusSurface.Nodes, opt => opt.MapFrom(analysisObject => analysisObject.Edges.GetNodesListFromCurves(';')))
                .ForMember(bimPlusSurface => bimPlusSurface.Shapes, opt => opt.MapFrom(analysisObject => analysisObject.Edges.GetShapesListFromCurves(';')))
                //map material of the analysis surface
                .ForMember(bimPlusSurface => bimPlusSurface.MaterialName, opt => opt.MapFrom(surface => surface.Material.Name))
                //ignore old Type of the Surface
                .ForMember(bimPlusSurface => bimPlusSurface.TypeOld, opt => opt.Ignore())
                //ignore old type other of the Surface
                .ForMember(bimPlusSurface => bimPlusSurface.TypeOtherOld, opt => opt.Ignore())
                //map Type of the Surface
                .ForMember(bimPlusSurface => bimPlusSurface.Type, opt => opt.MapFrom(analysisObject => analysisObject.Type.ToString()))
                //map color of the Surface
                .ForMember(bimPlusSurface => bimPlusSurface.ColorString, opt => opt.MapFrom(surface => surface.Color != null ? $"#{surface.Color.Value:X}" : null))
                //map resolved bim plus material to analysis material
                .ForMember(bimPlusSurface => bimPlusSurface.Material, opt => opt.MapFrom((surface, destination, material, context) => context.GetReferenceObject<BimPlusStructuralMaterial>(surface.Material.Name)))
                //map first point of the plane definition if it has one
                .ForMember(bimPlusSurface => bimPlusSurface.Point1Name, opt => opt.MapFrom(x => x.Thickness.PointFirst != null ? x.Thickness.PointFirst.Name : null))
                //map second point of the plane definition if it has one
                .ForMember(bimPlusSurface => bimPlusSurface.Point2Name, opt => opt.MapFrom(x => x.Thickness.PointSecond != null ? x.Thickness.PointSecond.Name : null))
                //map third point of the plane definition if it has one
                .ForMember(bimPlusSurface => bimPlusSurface.Point3Name, opt => opt.MapFrom(x => x.Thickness.PointThird != null ? x.Thickness.PointThird.Name : null))
                //map resolved bim plus point1 to analysis point 1
                .ForMember(bimPlusSurface => bimPlusSurface.Point1, opt => opt.MapFrom((surface, destination, material, context) => context.SafeGetReferenceObject<BimPlusStructuralPointConnection>(surface.Thickness.PointFirst?.Name)))
                //map resolved bim plus point2 to analysis point 2
                .ForMember(bimPlusSurface => bimPlusSurface.Point2, opt => opt.MapFrom((surface, destination, material, context) => context.SafeGetReferenceObject<BimPlusStructuralPointConnection>(surface.Thickness.PointSecond?.Name)))
                //map resolved bim plus point3 to analysis point 3
                .ForMember(bimPlusSurface => bimPlusSurface.Point3, opt => opt.MapFrom((surface, destination, material, context) => context.SafeGetReferenceObject<BimPlusStructuralPointConnection>(surface.Thickness.PointThird?.Name)))
                //map all inner nodes as list of names
                .ForMember(rib => rib.InternalNodes, opt => opt.MapFrom(analysisObject => string.Join(";", analysisObject.InternalNodes.Select(node => node.Name))))
                .ForMember(m => m.Area, opt => opt.MapFrom(source => source.Area.SquareMeters))
                .AddDestinationItemToDictionary();
            // Inbound map. Eccentricities, LCSAdjustment and Area are not restored. Colour drops
            // the first character and parses the rest as hex, so "#FF" gives 255, matching the
            // outbound format, and a blank string gives null. InternalNodes is split on ';' and
            // each name is resolved as a StructuralPointConnection through the context, so "N1;N2"
            // gives two lookups in that order. A null or whitespace string gives an empty array
            // without any lookup. Edges are rebuilt by BimPlusStructuralMemberToCurvesResolver.
            this.CreateMap<BimPlusStructuralSurfaceMemberVarying, StructuralSurfaceMember>()
                .ForMember(surface => surface.Type, opt => opt.MapFrom(MapType))
                .ForMember(dest => dest.Thickness, opt => opt.MapFrom((bimPlusSurface, destination, material, context) => MapThickness(bimPlusSurface, context)))
                .ForMember(surface => surface.AnalysisEccentricityZ, opt => opt.Ignore())
                .ForMember(surface => surface.StructuralEccentricityZ, opt => opt.Ignore())
                .ForMember(dest => dest.Material, opt => opt.MapFrom((bimPlusSurface, destination, material, context) => context.GetReferenceObject<StructuralMaterial>(bimPlusSurface.MaterialName)))
                .ForMember(surface => surface.Edges, opt => opt.MapFrom<BimPlusStructuralMemberToCurvesResolver<StructuralPointConnection>>())
                .ForMember(surface => surface.Color, opt => opt.MapFrom(bimPlusSurface => string.IsNullOrWhiteSpace(bimPlusSurface.ColorString) ? (uint?)null : uint.Parse(bimPlusSurface.ColorString.Substring(1), NumberStyles.HexNumber)))
                .ForMember(surface => surface.LCSAdjustment, opt => opt.Ignore())
                .ForMember(rib => rib.InternalNodes, opt => opt.MapFrom((bimPlusSurface, destination, material, context) => string.IsNullOrWhiteSpace(bimPlusSurface.InternalNodes) ? new StructuralPointConnection[0] : bimPlusSurface.InternalNodes.Split(';').Select(name => context.GetReferenceObject<StructuralPointConnection>(name)).ToArray()))
                .ForMember(m => m.Area, opt => opt.Ignore())
                .AddDestinationItemToDictionary();
        }

        /// <summary>
        /// Rebuilds the analysis thickness from the flat millimetre fields, choosing the
        /// MemberThickness constructor by Distribution; each reference point is looked up by its
        /// stored name.
        /// </summary>
        private static MemberThickness<StructuralPointConnection> MapThickness(BimPlusStructuralSurfaceMemberVarying bimPlusSurface, ResolutionContext context)
        {
            // A constant thickness needs only Thickness1, and the points and other thicknesses are
            // not read; Thickness1 = 200 gives a uniform 200 mm.
            if (bimPlusSurface.Distribution == SurfaceDistributionVarying.Constant)
            {
                return new MemberThickness<StructuralPointConnection>(Length.FromMillimeters(bimPlusSurface.Thickness1));
            }
            else if (bimPlusSurface.Distribution == SurfaceDistributionVarying.DirectionXY)
            {
                // DirectionXY uses three points with three thicknesses. A missing Thickness2 or
                // Thickness3 becomes Length.Zero, so Thickness1 = 200 with only Thickness2 = 300
                // gives 200 mm, 300 mm and 0 mm.
                return new MemberThickness<StructuralPointConnection>(
                    context.SafeGetReferenceObject<StructuralPointConnection>(bimPlusSurface.Point1Name),
                    Length.FromMillimeters(bimPlusSurface.Thickness1),
                    context.SafeGetReferenceObject<StructuralPointConnection>(bimPlusSurface.Point2Name),
                    bimPlusSurface.Thickness2.HasValue ? Length.FromMillimeters(bimPlusSurface.Thickness2.Value) : Length.Zero,
                    context.SafeGetReferenceObject<StructuralPointConnection>(bimPlusSurface.Point3Name),
                    bimPlusSurface.Thickness3.HasValue ? Length.FromMillimeters(bimPlusSurface.Thickness3.Value) : Length.Zero);
            }
            else
            {
                // Any other distribution passes the distribution itself with two points and two
                // thicknesses; Point3Name and Thickness3 are not read on this path.
                return new MemberThickness<StructuralPointConnection>(
                    bimPlusSurface.Distribution,
                    context.SafeGetReferenceObject<StructuralPointConnection>(bimPlusSurface.Point1Name),
                    Length.FromMillimeters(bimPlusSurface.Thickness1),
                    context.SafeGetReferenceObject<StructuralPointConnection>(bimPlusSurface.Point2Name),
                    bimPlusSurface.Thickness2.HasValue ? Length.FromMillimeters(bimPlusSurface.Thickness2.Value) : Length.Zero);
            }
        }

        /// <summary>
        /// Resolves the analysis type in order of precedence: the string Type field first, then the
        /// older enum fields, then an empty default. Its signature matches the resolver form
        /// AutoMapper expects, so it can be passed to MapFrom as a method group; only the source
        /// argument is used.
        /// </summary>
        private FlexibleEnum<Member2DType> MapType(BimPlusStructuralSurfaceMemberVarying bimPlusSurface, StructuralSurfaceMember destination, FlexibleEnum<Member2DType> member, ResolutionContext context)
        {
            // The outbound map always writes Type from the FlexibleEnum's string and ignores
            // TypeOld and TypeOtherOld, so round-tripped records take this branch.
            if (!string.IsNullOrWhiteSpace(bimPlusSurface.Type))
            {
                // The FlexibleEnum is built from the string as given, with no check against
                // Member2DType here.
                return new FlexibleEnum<Member2DType>(bimPlusSurface.Type);
            }
            else if(bimPlusSurface.TypeOld != null)
            {
                // Older records hold a Member2DType value, where Other means the actual type name
                // is kept in TypeOtherOld.
                if(bimPlusSurface.TypeOld.Value != Member2DType.Other)
                {
                    return new FlexibleEnum<Member2DType>(bimPlusSurface.TypeOld.Value);
                }
                else
                {
                    // The free-text name from TypeOtherOld becomes the type.
                    return new FlexibleEnum<Member2DType>(bimPlusSurface.TypeOtherOld);
                }
            }
            else
            {
                // When there is neither a Type string nor a TypeOld, the parameterless
                // FlexibleEnum is returned.
                return new FlexibleEnum<Member2DType>();
            }
        }

        #endregion
    }
}
