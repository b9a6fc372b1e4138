/*
 * Builds viewer geometry for a list of model objects. Objects are first turned into polyhedra, and
 * those without usable geometry are dropped. The remaining polyhedron colours are collected into
 * one shared palette. Each object is then converted against that palette, so every output item
 * refers to its colour by index rather than by value.
 */
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Models.Geometry;
using System.Linq;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public sealed class GeometryService : IGeometryService
    {
        private readonly IObjectToPolyederService objectToPolyederService;
        private readonly IPolyederToThreeJsService polyederToThreeJsService;

        public GeometryService(IObjectToPolyederService objectToPolyederService, IPolyederToThreeJsService polyederToThreeJsService)
        {
            this.polyederToThreeJsService = Guard.IsNotNull(polyederToThreeJsService, nameof(polyederToThreeJsService));
            this.objectToPolyederService = Guard.IsNotNull(objectToPolyederService, nameof(objectToPolyederService));
        }

        public GeometryData Create(IReadOnlyList<IBimPlusObject> objects)
        {
            Guard.IsNotNull(objects, nameof(objects));        

            var polyeders = objectToPolyederService.Transform(objects);

            // Distinct keeps first-seen order, so the palette has no duplicates. This is what lets
            // ColorIndexService.Single resolve each colour to exactly one index.
            uint[] colors = polyeders
                .Select(o => o.Polyeder.Color)
                .Distinct()
                .ToArray();  

            IReadOnlyList<GeometryDataPerObject> data = polyeders
                .Select(t => this.polyederToThreeJsService.Transform(t, colors))
                .ToArray();

            return new GeometryData(colors, data);
        }
    }
}
