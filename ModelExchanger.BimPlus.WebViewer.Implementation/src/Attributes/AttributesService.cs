/*
 * Builds the free-attributes payload for a set of objects in two steps. The guid service gathers
 * attribute ids across the object tree, and the definition service turns those ids into
 * dictionaries that are wrapped in FreeAttributes.
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Models.FreeAttributes;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Attributes
{
    public class AttributesService : IAttributesService
    {
        private readonly IAttributeDefinitionService attributeDefinitionService;
        private readonly IAttributeGuidService attributeListService;

        public AttributesService(IAttributeGuidService attributeListService, IAttributeDefinitionService attributeDefinitionService)
        {
            this.attributeListService = Guard.IsNotNull(attributeListService, nameof(attributeListService));
            this.attributeDefinitionService = Guard.IsNotNull(attributeDefinitionService, nameof(attributeDefinitionService));
        }

        /// <summary>
        /// Creates the free attributes definition list.
        /// </summary>
        /// <param name="objects">The objects whose attribute definitions are collected.</param>
        public FreeAttributes Create(IReadOnlyList<IBimPlusObject> objects)
        {
            Guard.IsNotNull(objects, nameof(objects));
            // With AttributeGuidService behind this field, the ids are already distinct and
            // include those of nested children, so each attribute definition is requested once.
            var ids = attributeListService.GetAttributeIds(objects);
            var attributes = attributeDefinitionService.Get(ids);
            return new FreeAttributes(attributes);
        }
    }
}
