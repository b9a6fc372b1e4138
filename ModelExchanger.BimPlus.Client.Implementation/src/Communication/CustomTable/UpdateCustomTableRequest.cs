using System;
using ModelExchanger.BimPlus.Client.Models.DataTable;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication.CustomTable
{
    /// <summary>
    /// Body that replaces a custom table.
    /// </summary>
    internal sealed class UpdateCustomTableRequest
    {
        /// <summary>
        /// Values are fixed at construction and not checked. A null name or table is kept as given.
        /// </summary>
        public UpdateCustomTableRequest(Guid relatedId, string name, BimPlusDataTable dataTable)
        {
            RelatedId = relatedId;
            Name = name;
            DataTable = dataTable;
        }

        /// <summary>
        /// Get-only, so a request cannot change after it is built.
        /// </summary>
        public Guid RelatedId { get; }
        public string Name { get; }
        public BimPlusDataTable DataTable { get; }
    }
}
