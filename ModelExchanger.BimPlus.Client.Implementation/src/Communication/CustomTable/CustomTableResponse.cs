using System;
using ModelExchanger.BimPlus.Client.Models.DataTable;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication.CustomTable
{
    /// <summary>
    /// A stored custom table.
    /// </summary>
    internal sealed class CustomTableResponse
    {
        /// <summary>
        /// Every property has a public setter, so the object can be filled one property at a time.
        /// No value is checked.
        /// </summary>
        public Guid Id { get; set; }
        public string Name { get; set; }
        public BimPlusDataTable DataTable { get; set; }
    }
}
