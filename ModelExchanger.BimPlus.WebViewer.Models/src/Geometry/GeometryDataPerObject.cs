/*
 * Geometry entry for one element, made of identifiers, type text and an AttributesGeometry
 * wrapper. The public constructor sets LocalizedAttributeGroup to an empty placeholder.
 */
using System;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.WebViewer.Models.Common;

namespace ModelExchanger.BimPlus.WebViewer.Models.Geometry
{
	public class GeometryDataPerObject
	{
		internal GeometryDataPerObject()
		{
		}
		
		/// <summary>
		/// attributes must be non-null, type must hold non-whitespace text, and both Guids must be
		/// non-empty; the placeholder is created before these checks.
		/// </summary>
		public GeometryDataPerObject(AttributesGeometry attributes, string type, Guid id, Guid elementTyp)
		{
			LocalizedAttributeGroup = new EmptyObject();
			Attributes = attributes.IsNotNull(nameof(attributes));
			Type = type.IsNotNullOrWhiteSpace(nameof(type));
			Id = id.IsNotEmpty(nameof(id));
			ElementTyp = elementTyp.IsNotEmpty(nameof(elementTyp));
		}

		public Guid ElementTyp { get; }

		public Guid Id { get; }

		public string Type { get; }

		public AttributesGeometry Attributes { get; }

		public EmptyObject LocalizedAttributeGroup { get; }
	}
}
