/*
 * Mesh data made of integer face entries, double vertex values and metadata.
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.WebViewer.Models.Geometry
{
	public class ThreeJs
	{
		internal ThreeJs()
		{
		}

		/// <summary>
		/// faces and vertices must each be non-null with at least one element, and metadata must be
		/// non-null; for example, an empty vertices list fails the second check on vertices.
		/// </summary>
		public ThreeJs(IReadOnlyList<int> faces, IReadOnlyList<double> vertices, ThreeJsMetadata metadata)
		{
			faces.IsNotNull(nameof(faces));
			faces.HasAtLeastNElements(1, nameof(faces));
			vertices.IsNotNull(nameof(vertices));
			vertices.HasAtLeastNElements(1, nameof(vertices));
			Faces = faces;
			Vertices = vertices;
			Metadata = metadata.IsNotNull(nameof(metadata));
		}

		public IReadOnlyList<int> Faces { get; }

		public IReadOnlyList<double> Vertices { get; }

		public ThreeJsMetadata Metadata { get; }
	}
}
