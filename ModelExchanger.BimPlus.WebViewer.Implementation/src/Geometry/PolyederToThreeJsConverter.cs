/*
 * Converts one polyhedron into the viewer's geometry model. It resolves the polyhedron's colour to
 * an index in the shared palette, then converts faces and vertices through the injected
 * converters. Faces, vertices and the colour-index metadata are wrapped together.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.WebViewer.Models.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public sealed class PolyederToThreeJsConverter : IPolyederToThreeJsConverter
    {
        private readonly IThreeJsVerticesConverter verticesConverter;
        private readonly IColorIndexService colorIndexService;
        private readonly IThreeJsFacesConverter facesConverter;

        public PolyederToThreeJsConverter(IThreeJsVerticesConverter verticesConverter, IColorIndexService colorIndexService, IThreeJsFacesConverter facesConverter)
        {
            this.verticesConverter = Guard.IsNotNull(verticesConverter, nameof(verticesConverter));
            this.colorIndexService = Guard.IsNotNull(colorIndexService, nameof(colorIndexService));
            this.facesConverter = Guard.IsNotNull(facesConverter, nameof(facesConverter));
        }

        public GeometryThreeJs Convert(Polyeder polyeder, uint[] colors)
        {
            Guard.IsNotNull(polyeder, nameof(polyeder));
            Guard.IsNotNull(colors, nameof(colors));
            Guard.HasAtLeastNElements(colors, 1, nameof(colors));

            // Throws from Single when the colour is not in the palette. The palette must therefore
            // be built from the same polyhedra being converted.
            int colorIndex = this.colorIndexService.GetIndex(polyeder.Color, colors);
            var threeJs = new ThreeJs(this.facesConverter.Convert(polyeder.Faces), this.verticesConverter.Convert(polyeder.Vertices), new ThreeJsMetadata(colorIndex));
            return new GeometryThreeJs(threeJs);
        }
    }
}
