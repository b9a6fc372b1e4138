using ModelExchanger.BimPlus.Client.Models.DataTable;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication.CustomTable
{
    /// <summary>
    /// Body that creates a custom table on an object.
    /// </summary>
    internal sealed class CreateCustomTableRequest
    {
        public CreateCustomTableRequest(string name, BimPlusDataTable dataTable)
        {
            Name = name;
            DataTable = dataTable;
        }

        public string Name { get; }
        public BimPlusDataTable DataTable { get; }
    }
}
