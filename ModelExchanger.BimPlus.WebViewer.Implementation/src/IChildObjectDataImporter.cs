/*
 * Contract for turning ChildObjectData into an IBimPlusObject.
 */
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Models.Data;

namespace ModelExchanger.BimPlus.WebViewer.Implementation
{
    public interface IChildObjectDataImporter
    {
        IBimPlusObject Import(ChildObjectData child);
    }
}
