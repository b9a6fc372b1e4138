/*
 * Contract for turning one free-attribute definition into a string-keyed dictionary.
 */
using System.Collections.Generic;
using ModelExchanger.BimPlus.Client.Models;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Attributes
{
    public interface IAttributeDefinitionConverter
    {
        Dictionary<string, object> ConvertToDictionary(BimPlusApiFreeAttribute attribute);
    }
}
