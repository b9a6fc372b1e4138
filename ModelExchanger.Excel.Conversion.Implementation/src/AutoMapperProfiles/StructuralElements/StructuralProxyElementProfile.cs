/*
 * Maps structural proxy elements both ways between the analysis model and their Excel row form for
 * AutoMapper. Going to Excel, the colour becomes a "#" hex string and the boundary-representation
 * geometry is flattened into separate vertex and face row arrays, each row tagged with its owning
 * element's name and its position. Each face's loops are written as one definition string. Going
 * back, the hex string is parsed, the definition is split into loops again and a new geometry is
 * built from the rows. The resolvers call context.Mapper so the nested vertex and face maps set up
 * here are used.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    using System.Linq;

    using AutoMapper;

    using ModelExchanger.AnalysisDataModel.StructuralElements;
    using ModelExchanger.AnalysisDataModel.Subtypes;
    using ModelExchanger.Shared.Models.Interfaces;

    using SAF.DataAccess.Models.StructuralElements;
    using SAF.DataAccess.Models.Subtypes;

    /// <summary>
    /// The <see cref="StructuralProxyElementProfile" /> class.
    /// </summary>
    public sealed class StructuralProxyElementProfile : Profile
    {
        /// <summary>
        /// Creates a new instance of the <see cref="StructuralProxyElementProfile" /> class.
        /// </summary>
        public StructuralProxyElementProfile()
        {
            this.CreateMap<StructuralProxyElement, ExcelStructuralProxyElement>()
                .ForMember(destination => destination.Color, options => options.MapFrom(source => source.Color != null ? $"#{source.Color.Value:X}" : null))
                .ForMember(destination => destination.Vertices, options => options.MapFrom(ResolveVertices))
                .ForMember(destination => destination.Faces, options => options.MapFrom(ResolveFaces));

            // Owner name and Index are filled in afterwards by ResolveVertices; the other ignored
            // row members keep their defaults.
            this.CreateMap<ICoordinate, ExcelStructuralProxyElementVertex>()
                .ForMember(destination => destination.StructuralProxyElement, opt => opt.Ignore())
                .ForMember(destination => destination.Index, opt => opt.Ignore())
                .ForMember(destination => destination.ObjectGrouping, opt => opt.Ignore())
                .ForMember(destination => destination.ObjectName, opt => opt.Ignore())
                .ForMember(destination => destination.ObjectIdentifier, opt => opt.Ignore())
                .ForMember(destination => destination.RowNumber, opt => opt.Ignore());

            // Owner name and Index are likewise set by ResolveFaces after this map runs.
            this.CreateMap<Face, ExcelStructuralProxyElementFace>()
                .ForMember(destination => destination.StructuralProxyElement, opt => opt.Ignore())
                .ForMember(destination => destination.Index, opt => opt.Ignore())
                .ForMember(destination => destination.ObjectGrouping, opt => opt.Ignore())
                .ForMember(destination => destination.ObjectName, opt => opt.Ignore())
                .ForMember(destination => destination.ObjectIdentifier, opt => opt.Ignore())
                .ForMember(destination => destination.RowNumber, opt => opt.Ignore())
                .ForMember(destination => destination.Definition, options => options.MapFrom(opt => string.Join("|", opt.Loops.Select(index => $"({string.Join(",", index)})"))));

            this.CreateMap<ExcelStructuralProxyElement, StructuralProxyElement>()
                .ForMember(destination => destination.Geometry, opt => opt.MapFrom(ResolveGeometry))
                .ForMember(destination => destination.Color, opt => opt.MapFrom(src => !string.IsNullOrWhiteSpace(src.Color) ? (uint?)uint.Parse(src.Color.Substring(1), System.Globalization.NumberStyles.HexNumber) : null));

            this.CreateMap<ExcelStructuralProxyElementFace, Face>()
                .ForMember(destination => destination.Loops, opt => opt.MapFrom(ResolveLoops));

            this.CreateMap<ExcelStructuralProxyElementVertex, Coordinate>()
                .ForMember(destination => destination.Name, opt => opt.Ignore());
        }

        /// <summary>
        /// Index is the vertex's position in Geometry.Vertices, counted from zero, so the rows keep
        /// the source order.
        /// </summary>
        private static ExcelStructuralProxyElementVertex[] ResolveVertices(StructuralProxyElement source, ExcelStructuralProxyElement destination, ExcelStructuralProxyElementVertex[] member, ResolutionContext context)
        {
            var vertices = new System.Collections.Generic.List<ExcelStructuralProxyElementVertex>();

            for (var index = 0; index < source.Geometry.Vertices.Count; index++)
            {
                var coordinate = source.Geometry.Vertices[index];

                var vertex = context.Mapper.Map<ICoordinate, ExcelStructuralProxyElementVertex>(coordinate);
                vertex.StructuralProxyElement = source.Name;
                vertex.Index = index;

                vertices.Add(vertex);
            }

            return vertices.ToArray();
        }

        /// <summary>
        /// Works like ResolveVertices: Index is the face's position in Geometry.Faces.
        /// </summary>
        private static ExcelStructuralProxyElementFace[] ResolveFaces(StructuralProxyElement source, ExcelStructuralProxyElement destination, ExcelStructuralProxyElementFace[] member, ResolutionContext context)
        {
            var faces = new System.Collections.Generic.List<ExcelStructuralProxyElementFace>();

            for (var index = 0; index < source.Geometry.Faces.Count; index++)
            {
                var face = source.Geometry.Faces[index];

                var faceResult = context.Mapper.Map<Face, ExcelStructuralProxyElementFace>(face);
                faceResult.StructuralProxyElement = source.Name;
                faceResult.Index = index;

                faces.Add(faceResult);
            }

            return faces.ToArray();
        }

        /// <summary>
        /// Rows are mapped in their array order. Their Index values are not used to sort them, so
        /// the rows must already be in vertex and face order.
        /// </summary>
        private static BoundaryRepresentationGeometry ResolveGeometry(ExcelStructuralProxyElement source, StructuralProxyElement destination, BoundaryRepresentationGeometry member, ResolutionContext context)
        {
            var vertices = source.Vertices.Select(vertex => context.Mapper.Map<ExcelStructuralProxyElementVertex, Coordinate>(vertex)).ToArray();

            var faces = source.Faces.Select(face => context.Mapper.Map<ExcelStructuralProxyElementFace, Face>(face)).ToArray();

            return new BoundaryRepresentationGeometry(vertices, faces);
        }

        /// <summary>
        /// Reverses the forward Definition format: "(0,1,2)|(2,3)" splits into "(0,1,2)" and
        /// "(2,3)", which become [0,1,2] and [2,3].
        /// </summary>
        private static System.Collections.Generic.IReadOnlyList<System.Collections.Generic.IReadOnlyList<int>> ResolveLoops(ExcelStructuralProxyElementFace source, Face destination, System.Collections.Generic.IReadOnlyList<System.Collections.Generic.IReadOnlyList<int>> member, ResolutionContext context)
        {
            var definition = source.Definition;
            var indexes = definition.Split('|');

            var loops = new System.Collections.Generic.List<System.Collections.Generic.List<int>>();

            foreach (var loop in indexes)
            {
                // Trim removes every parenthesis at either end, and int.Parse accepts surrounding
                // spaces, so "( 0, 1 )" also works. An empty definition leaves one empty piece,
                // and int.Parse throws on it.
                var values = loop.Trim('(', ')').Split(',').Select(index => int.Parse(index)).ToArray();

                loops.Add(new System.Collections.Generic.List<int>(values));
            }

            return loops;
        }
    }
}
