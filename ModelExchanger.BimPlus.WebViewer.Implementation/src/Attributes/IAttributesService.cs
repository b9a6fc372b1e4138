/*
 * Contract for building the FreeAttributes payload from a list of BimPlus objects.
 */
using System.Collections.Generic;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Models.FreeAttributes;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Attributes
{
    public interface IAttributesService
    {
        FreeAttributes Create(IReadOnlyList<IBimPlusObject> objects);
    }
}
