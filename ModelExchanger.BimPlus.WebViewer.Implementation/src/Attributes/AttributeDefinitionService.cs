/*
 * Turns a list of attribute ids into definition dictionaries. Each id is resolved to a free
 * attribute through the mapper, and the converter then turns that attribute into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Attributes
{
    public class AttributeDefinitionService : IAttributeDefinitionService
    {
        private readonly IIdToFreeAttributeMapper idToAttributeMapper;
        private readonly IAttributeDefinitionConverter definitionConverter;

        public AttributeDefinitionService(IIdToFreeAttributeMapper idToAttributeMapper, IAttributeDefinitionConverter definitionConverter)
        {
            this.idToAttributeMapper = Guard.IsNotNull(idToAttributeMapper, nameof(idToAttributeMapper));
            this.definitionConverter = Guard.IsNotNull(definitionConverter, nameof(definitionConverter));
        }

        public IReadOnlyList<Dictionary<string, object>> Get(IReadOnlyList<Guid> ids)
        {
            Guard.IsNotNull(ids, nameof(ids));
            // Ids equal to MapperConstants.Results are dropped before any lookup. The remaining
            // ids keep their input order, and duplicates are not removed here. ToArray runs the
            // whole chain at once, so every mapper call happens inside this method.
            return ids.Where(i => i != MapperConstants.Results).Select(i => idToAttributeMapper.GetFreeAttributeBy(i)).Select(t => definitionConverter.ConvertToDictionary(t)).ToArray();
        }
    }
}
