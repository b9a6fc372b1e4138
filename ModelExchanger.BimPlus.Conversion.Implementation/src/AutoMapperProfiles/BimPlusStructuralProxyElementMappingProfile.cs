/*
 * Registers two-way AutoMapper maps between the analysis-model proxy element and its BimPlus
 * counterpart, along with its boundary-representation geometry and faces, so that both directions
 * can be converted. The colour is turned into a hex string on the way out and parsed back on the
 * way in. On the way in, the material is looked up by name through the mapping context.
 */
using AutoMapper;
using GarveNor.Extensions;
using System.Globalization;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <seealso cref="AutoMapper.Profile" />
    public sealed class BimPlusStructuralProxyElementMappingProfile : Profile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusStructuralProxyElementMappingProfile"/> class.
        /// </summary>
        public BimPlusStructuralProxyElementMappingProfile()
        {
            // A colour is written as uppercase hex with a leading '#' and no zero padding, so
            // 16711680 becomes "#FF0000" and 255 becomes "#FF". A null colour gives a null string.
            CreateMap<StructuralProxyElement, BimPlusStructuralProxyElement>()
                .ForMember(bimPlusObject => bimPlusObject.ColorString,
                    opt => opt.MapFrom(analysisObject => analysisObject.Color != null ? string.Format("#{0:X}", analysisObject.Color.Value) : null));

            // Every '#' is stripped before the rest is parsed as hex, so "#FF0000" gives 16711680.
            // A null or whitespace string gives a null colour. Text that is not hex makes
            // uint.Parse throw a FormatException.
            CreateMap<BimPlusStructuralProxyElement, StructuralProxyElement>()
                .ForMember(dest => dest.Material,
                    opt => opt.MapFrom((bimPlusSurface, destination, material, context) =>
                            context.GetReferenceObject<StructuralMaterial>(((BimPlusStructuralProxyElement)bimPlusSurface).MaterialName)))
                .ForMember(dest => dest.Color,
                    opt => opt.MapFrom(bimplus => !string.IsNullOrWhiteSpace(bimplus.ColorString) ? uint.Parse(bimplus.ColorString.Replace("#", ""), NumberStyles.HexNumber) : (uint?)null));
            // Geometry maps in both directions using AutoMapper's default member matching.
            CreateMap<BoundaryRepresentationGeometry, BimPlusBoundaryRepresentationGeometry>();
            CreateMap<BimPlusBoundaryRepresentationGeometry, BoundaryRepresentationGeometry>();
            // Faces are built through their constructors from the source loops, in both
            // directions.
            CreateMap<Face, BimPlusFace>().ConstructUsing(face => new BimPlusFace(face.Loops));
            CreateMap<BimPlusFace, Face>().ConstructUsing(face => new Face(face.Loops));
        }

      
    }
}
