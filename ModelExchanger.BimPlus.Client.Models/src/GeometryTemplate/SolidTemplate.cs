/*
 * Solid shape made of Vertex points and faces of vertex indexes. Both lists are kept as given,
 * without validation.
 */
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Models.GeometryTemplate
{
    public sealed class SolidTemplate
    {
        public SolidTemplate(IReadOnlyList<Vertex> points, IReadOnlyList<FaceOfVertices> faces)
        {
            Points = points;
            Faces = faces;
        }

        public IReadOnlyList<Vertex> Points { get; }
        public IReadOnlyList<FaceOfVertices> Faces { get; }
    }
}
