/*
 * Contract for building ObjectData from a read-only list of BimPlus objects.
 */
using System.Collections.Generic;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Models.Data;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Objects
{
    public interface IObjectsService
    {
        ObjectData Create(IReadOnlyList<IBimPlusObject> objects);
    }
}
