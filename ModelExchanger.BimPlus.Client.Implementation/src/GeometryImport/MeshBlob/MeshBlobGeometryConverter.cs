/*
 * Builds shared solid templates, each with the placements that reuse it, from geometry objects.
 * Convert first turns each referenced server template into one entry that carries every
 * referencing object's transformation. It then groups objects that have no template but do have a
 * Picture by identical Picture string, decoding each group once. Blob decoding, face building and
 * vertex conversion go through the three injected services, and a blob that fails to decode is
 * skipped. ConvertToPolyeders is a separate path: it decodes each object's own geometry and
 * applies its matrix to the points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.Client.Models.GeometryTemplate;

namespace ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob
{

    public sealed class MeshBlobGeometryConverter : ISolidTemplateFormatConverter
    {
        private readonly IPolyederExtraction polyederExtraction;
        private readonly IBimPlusFaceToFaceWithVerticesConverter faceConverter;
        private readonly IBimPlusPointToVertexConverter vertexConverter;

        public MeshBlobGeometryConverter(
            IPolyederExtraction polyederExtraction,
            IBimPlusFaceToFaceWithVerticesConverter faceConverter,
            IBimPlusPointToVertexConverter vertexConverter)
        {
            this.polyederExtraction = Guard.IsNotNull(polyederExtraction, nameof(polyederExtraction));
            this.faceConverter = Guard.IsNotNull(faceConverter, nameof(faceConverter));
            this.vertexConverter = Guard.IsNotNull(vertexConverter, nameof(vertexConverter));
        }

        public IReadOnlyList<SolidTemplateAndTransformations> Convert(IReadOnlyList<GeometryObject> geometryObjects, IReadOnlyList<TemplateResponse> templates)
        {
            Guard.IsNotNull(geometryObjects, nameof(geometryObjects));
            Guard.IsNotNull(templates, nameof(templates));

            var result = ProcessTemplates(geometryObjects, templates);

            ProcessGeometryObjects(geometryObjects, result);

            return result;
        }

        public BimPlusGeometryFormat Supports => BimPlusGeometryFormat.MeshBlob;

        public IReadOnlyDictionary<Guid, BimPlusBytePolyeder> ConvertToPolyeders(IReadOnlyList<GeometryObject> geometryObjects)
        {
            // ToDictionary throws on duplicate ids; a value is null when its blob failed to
            // decode.
            var result = geometryObjects.ToDictionary(x => x.Id, x => this.polyederExtraction.Extract(x.Attributes.Geometry));

            foreach (var polyeder in result)
            {
                if (polyeder.Value == null)
                {
                    continue;
                }

                // The first twelve matrix values are read as three rows of four, and each row is
                // dotted with (X, Y, Z, 1). Single finds exactly one match because the dictionary
                // keys are unique.
                var matrix = geometryObjects.Single(x => x.Id == polyeder.Key).Attributes.Geometry.Matrix;
                foreach (var point in polyeder.Value.point)
                {
                    var x = this.ApplyMatrix(matrix.Values.Skip(0).Take(4).ToArray(), point);
                    var y = this.ApplyMatrix(matrix.Values.Skip(4).Take(4).ToArray(), point);
                    var z = this.ApplyMatrix(matrix.Values.Skip(8).Take(4).ToArray(), point);
                    // All three coordinates are computed before any is written, so the Y and Z
                    // rows still see the original X.
                    point.X = x;
                    point.Y = y;
                    point.Z = z;
                }
            }
            return result;
        }

        private double ApplyMatrix(double[] values, BimPlusGeometryPoint point)
        {
            Guard.HasExactlyNElements(values, 4, nameof(values));
            // Example: row (1, 0, 0, 5) applied to point (2, 3, 4) gives 2 + 5 = 7.
            return values[0] * point.X + values[1] * point.Y + values[2] * point.Z + values[3] * 1;
        }

        private void ProcessGeometryObjects(
            IReadOnlyList<GeometryObject> geometryObjects,
            IList<SolidTemplateAndTransformations> list)
        {
            // Objects with a Template are left to ProcessTemplates. Ordinal grouping by Picture
            // makes byte-identical blobs share one template.
            var result1 = geometryObjects.Where(geometryObject =>
                !geometryObject.Attributes.Geometry.Template.HasValue && geometryObject.Attributes.Geometry.Picture != null)
                .ToLookup(geometryObject => geometryObject.Attributes.Geometry.Picture, StringComparer.Ordinal);
            foreach (var groupedObject in result1)
            {
                ProcessGeometry(list, groupedObject);
            }
        }

        private void ProcessGeometry(IList<SolidTemplateAndTransformations> list, IGrouping<string, GeometryObject> groupedObject)
        {
            // Only the first object's blob is decoded, since every member of the group has the
            // same Picture; each member still contributes its own matrix.
            var firstObject = groupedObject.First();
            var geometryAttributes = firstObject.Attributes.Geometry;

            var polyeder = this.polyederExtraction.Extract(geometryAttributes);

            if (polyeder == null)
            {
                return;
            }

            var faces = this.faceConverter.GetFaces(polyeder);
            // A polyeder that yields no faces adds no entry, and its objects get no placement.
            if (faces.Any())
            {
                var solidTemplate = new SolidTemplate(
                    this.vertexConverter.GetVertices(polyeder.point),
                    faces);
                // Each object yields its own placement plus one per related object, and all of
                // these use the owning object's Type and matrix.
                var transformations = groupedObject.SelectMany(GetSolids)
                    .Select(item => new SolidTransformation(
                        item.Item1,
                        item.Item2.Type,
                        item.Item2.Attributes.Geometry.Matrix.Values))
                    .ToArray();

                var solidTemplateAndTransformations = new SolidTemplateAndTransformations(solidTemplate, transformations);

                list.Add(solidTemplateAndTransformations);
            }
        }

        private static IEnumerable<(Guid, GeometryObject)> GetSolids(GeometryObject item)
        {
            return new[] { (item.Id, item) }.Concat(GetRelatedObjects(item));
        }

        private static IReadOnlyList<(Guid, GeometryObject)> GetRelatedObjects(GeometryObject item)
        {
            // An opening contributes no related placements, and related openings are filtered out
            // below.
            if (item.Attributes.RelatedObjects == null || (item.Type == "Opening" || item.Type == "SlabOpening"))
            {
                return Array.Empty<(Guid, GeometryObject)>();
            }

            return item.Attributes.RelatedObjects.Values
                .Where(relatedObject => relatedObject.Type != "Opening" && relatedObject.Type != "SlabOpening")
                .Select(value => (value.Id, item))
                .ToArray();
        }

        private List<SolidTemplateAndTransformations> ProcessTemplates(IReadOnlyList<GeometryObject> geometryObjects,
            IReadOnlyList<TemplateResponse> templates)
        {
            // With no templates, the result is empty even if objects reference template ids.
            if (templates.Any())
            {
                // The lookup is keyed by the nullable template id. Matrices are reordered by
                // SetMatrixForTemplate, unlike ungrouped objects, whose matrices are used
                // unchanged.
                var templatedGeometryObjects = geometryObjects
                    .Where(item => item.Attributes.Geometry.Template.HasValue)
                    .ToLookup(item => item.Attributes.Geometry.Template, item => new SolidTransformation(
                        item.Id,
                        item.Type,
                        SetMatrixForTemplate(item.Attributes.Geometry.Matrix.Values)));

                // Only the first entry of each template's Templates list is decoded. Templates
                // that no object references are dropped, because a lookup returns an empty
                // sequence for a missing key.
                return templates.Where(template => template != null)
                    .Select(template => (template.Id, this.polyederExtraction.Extract(template.Templates[0].MeshBlob)))
                    .Where(template => template.Item2 != null)
                    .Where(template => templatedGeometryObjects[template.Id].Any())
                    .Select(template => (template.Id, new SolidTemplate(this.vertexConverter.GetVertices(template.Item2.point),
                        this.faceConverter.GetFaces(template.Item2))))
                    .Select(item => new SolidTemplateAndTransformations(item.Item2, templatedGeometryObjects[item.Id].ToArray()))
                    .ToList();
            }

            return new List<SolidTemplateAndTransformations>();
        }

        /// <summary>
        /// The four-value rows r0, r1, r2, r3 become r0, -r2, r1, r3: for example, values 0..15
        /// give 0,1,2,3, -8,-9,-10,-11, 4,5,6,7, 12,13,14,15. A shorter array yields fewer values.
        /// </summary>
        private static double[] SetMatrixForTemplate(double[] originalMatrix)
        {
            return originalMatrix
                .Take(4)
                .Concat(
                    originalMatrix.Skip(8)
                        .Take(4)
                        .Select(value => -value))
                .Concat(
                    originalMatrix.Skip(4)
                        .Take(4))
                .Concat(
                    originalMatrix.Skip(12)
                        .Take(4))
                .ToArray();
        }
    }

}
