/*
 * Draws a polyhedron for each model object through a drawing chosen by the object's runtime type.
 * Objects whose result is null, or has no faces or no vertices, are removed, so later stages only
 * see non-empty geometry.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using System.Linq;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public class ObjectToPolyederService : IObjectToPolyederService
    {
        private readonly IDrawingFactory drawingFactory;
        
        public ObjectToPolyederService(IDrawingFactory drawingFactory)
        {
            this.drawingFactory = Guard.IsNotNull(drawingFactory, nameof(drawingFactory));
        }

        public IReadOnlyList<BimPlusObjectWithPolyeder> Transform(IReadOnlyList<IBimPlusObject> objects)
        {
            Guard.IsNotNull(objects, nameof(objects));

            // Filtering here lets the colour palette and converters treat Polyeder as present and
            // non-empty. The output can be shorter than the input, including empty.
            return objects
                .Select(o => new BimPlusObjectWithPolyeder(o, this.DrawObject(o)))
                .Where(o => o.Polyeder != null && o.Polyeder.FacesCount > 0 && o.Polyeder.VerticesCount > 0)
                .ToArray();
        }
        
        private Polyeder? DrawObject(IBimPlusObject bimPlusObject)
        {
            var drawing = this.drawingFactory.GetDrawing(bimPlusObject.GetType());
            // When no drawing is registered for the type, the object yields null and is filtered
            // out.
            return drawing?.GetGeometry((object)bimPlusObject);
        }
    }
}
