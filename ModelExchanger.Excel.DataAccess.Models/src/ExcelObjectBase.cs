/*
 * Adds a Guid and a Name that reads and writes the inherited ObjectName.
 */
using GarveNor;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Models
{
    public abstract class ExcelObjectBase : ExcelModuleObject, IExcelObject
    {
        protected ExcelObjectBase()
        {
        }

        public string Name
        {
            get => ObjectName;
            set => ObjectName = value;
        }

        public System.Guid Id { get; set; }

        /// <summary>
        /// Always yields "Row #" plus RowNumber, e.g. "Row #12", ignoring grouping and name;
        /// assigning throws NotSupportedException.
        /// </summary>
        public override string ObjectIdentifier
        {
            get => $"Row #{RowNumber}";
            set => throw new System.NotSupportedException($"Setting object identifier is not supported {nameof(IExcelObject)}");
        }
    }
}
