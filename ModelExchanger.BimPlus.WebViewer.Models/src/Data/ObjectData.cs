/*
 * Top-level object record holding identifiers, type text and the child elements; its
 * attribute-related properties carry no data.
 */
using System;
using System.Collections.Generic;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.WebViewer.Models.Common;

namespace ModelExchanger.BimPlus.WebViewer.Models.Data
{
	public class ObjectData
	{
		internal ObjectData()
		{
		}
		
		/// <summary>
		/// Children is stored unchecked, so it may be null or empty, unlike the validated Guids and
		/// type.
		/// </summary>
		public ObjectData(Guid elementTyp, Guid id, string type, IReadOnlyList<ChildObjectData> children)
		{
			ElementTyp = elementTyp.IsNotEmpty(nameof(elementTyp));
			Id = id.IsNotEmpty(nameof(id));
			Type = type.IsNotNullOrWhiteSpace(nameof(type));
			Children = children;
		}

		public Guid ElementTyp { get; }
		
		public Guid Id { get; }

		public string Type { get; }
		
		/// <summary>
		/// Builds a new EmptyObject on every read, so two reads never return the same instance.
		/// </summary>
		public EmptyObject Attributes => new EmptyObject();
		
		public EmptyObject LocalizedAttributeGroup => new EmptyObject();
		
		public IReadOnlyList<ChildObjectData> Children { get; }
	}
}
