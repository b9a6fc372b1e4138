using System;
using ModelExchanger.BimPlus.Client.Models.DataTable;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// A custom table stored on the server next to the object it belongs to.
    /// </summary>
    public sealed class BimPlusApiCustomTableInfo
    {
        public BimPlusApiCustomTableInfo(Guid id, string name, Guid relatedId, BimPlusDataTable dataTable)
        {
            Id = id;
            Name = name;
            RelatedId = relatedId;
            DataTable = dataTable;
        }

        public Guid Id { get; }
        public string Name { get; }
        public Guid RelatedId { get; }
        public BimPlusDataTable DataTable { get; }
    }
}
