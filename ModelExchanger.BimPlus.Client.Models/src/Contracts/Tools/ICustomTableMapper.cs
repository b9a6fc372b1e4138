using System.Collections.Generic;
using ModelExchanger.BimPlus.Client.Models.DataTable;

namespace ModelExchanger.BimPlus.Client.Contracts.Tools
{
    /// <summary>
    /// Maps between typed records and custom data tables, one row per record.
    /// </summary>
    public interface ICustomTableMapper
    {
        IReadOnlyList<TObject> Translate<TObject>(BimPlusDataTable customTable);

        BimPlusDataTable Translate<TObject>(IReadOnlyList<TObject> objectList);
    }
}
