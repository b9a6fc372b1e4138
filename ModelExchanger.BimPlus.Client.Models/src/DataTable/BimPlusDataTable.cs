/*
 * Table made of column definitions and rows. Both lists are passed to Guard.IsNotNull and kept by
 * reference. Nothing here ties the number of items in a row to Columns.Count.
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.Client.Models.DataTable
{
    public class BimPlusDataTable
    {
        public BimPlusDataTable(
            IReadOnlyList<BimPlusDataTableColumn> columns,
            IReadOnlyList<BimPlusDataTableRow> rows)
        {
            Columns = Guard.IsNotNull(columns, nameof(columns));
            Guard.IsNotNull(rows, nameof(rows));
            Rows = rows;
        }

        public IReadOnlyList<BimPlusDataTableColumn> Columns { get; }
        public IReadOnlyList<BimPlusDataTableRow> Rows { get; }
    }
}
