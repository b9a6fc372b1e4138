/*
 * Describes one child element with its identifiers, type text, layer and attributes. An instance
 * built by the public constructor has an empty Children list and a fresh LocalizedAttributeGroups.
 */
using System;
using System.Collections.Generic;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.WebViewer.Models.Data
{
	public class ChildObjectData
	{
		/// <summary>
		/// Leaves every Guid at Guid.Empty and every reference null, bypassing all checks.
		/// </summary>
		internal ChildObjectData()
		{
		}
		
		/// <summary>
		/// All four Guids must be non-empty, type must hold non-whitespace text, and attributes
		/// must be non-null.
		/// </summary>
		public ChildObjectData(Guid elementTyp, Guid id, Guid parent, string type, Guid layerId, Attributes attributes)
		{
			ElementTyp = elementTyp.IsNotEmpty(nameof(elementTyp));
			Id = id.IsNotEmpty(nameof(id));
			Parent = parent.IsNotEmpty(nameof(parent));
			Type = type.IsNotNullOrWhiteSpace(nameof(type));
			LayerId = layerId.IsNotEmpty(nameof(layerId));
			Attributes = attributes.IsNotNull(nameof(attributes));
			LocalizedAttributeGroups = new LocalizedAttributeGroups();
			// An empty array rather than null, so callers can enumerate Children without a null
			// check.
			Children = new ChildObjectData[] {};
		}

		public Guid ElementTyp { get; }

		public Guid Id { get; }

		public Guid Parent { get; }

		public string Type { get; }
		
		public Guid LayerId { get; }
		public Attributes Attributes { get; }
		
		public LocalizedAttributeGroups LocalizedAttributeGroups { get; }

		public IReadOnlyList<ChildObjectData> Children { get; }
	}
	
	public class LocalizedAttributeGroups
	{
		/// <summary>
		/// Returns the fixed text "Others" on every instance.
		/// </summary>
		public string Others => "Others";
		
		public LocalizedAttributeGroups()
		{

		}
	}
}
