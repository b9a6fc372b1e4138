/*
 * Root document that gathers free attributes, the object tree, geometry and a Guid-to-Guid map
 * into one immutable value. Each part is built separately through its own validating constructor
 * and then handed in here, where only non-null is checked.
 */
using System;
using System.Collections.Generic;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.WebViewer.Models.Data;
using ModelExchanger.BimPlus.WebViewer.Models.FreeAttributes;
using ModelExchanger.BimPlus.WebViewer.Models.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Models
{
	public sealed class WebViewerAnalysisModelFormat
	{
		/// <summary>
		/// Leaves all four properties null.
		/// </summary>
		internal WebViewerAnalysisModelFormat()
		{
		}
		
		public WebViewerAnalysisModelFormat(FreeAttributes.FreeAttributes attributes, ObjectData objects, GeometryData geometry, IReadOnlyDictionary<Guid, Guid> sourceGeometry)
		{
			Attributes = attributes.IsNotNull(nameof(attributes));
			Objects = objects.IsNotNull(nameof(objects));
			Geometry = geometry.IsNotNull(nameof(geometry));
			SourceGeometry = sourceGeometry.IsNotNull(nameof(sourceGeometry));
		}
		
		public FreeAttributes.FreeAttributes Attributes { get; }
		
		public ObjectData Objects { get; }

		public GeometryData Geometry { get; }

		/// <summary>
		/// Both keys and values are Guids; the map itself is required, but its contents are not
		/// checked.
		/// </summary>
		public IReadOnlyDictionary<Guid, Guid> SourceGeometry { get; }
	}
}
