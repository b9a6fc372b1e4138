using System.Collections.Generic;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Models.Data;

namespace ModelExchanger.BimPlus.WebViewer.Contracts
{
    /// <summary>
    /// Reads web-viewer child objects back into platform objects, one per child.
    /// </summary>
    public interface IObjectDataImporter
    {
        IReadOnlyList<IBimPlusObject> Import(IReadOnlyList<ChildObjectData> childObjects);
    }
}
