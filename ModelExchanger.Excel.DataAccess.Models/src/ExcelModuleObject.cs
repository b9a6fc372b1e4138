/*
 * Base for row-backed objects: it keeps the grouping, name and row number, and builds a readable
 * identifier from them unless one is set explicitly.
 */
using GarveNor.FluentValidation;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Models
{
    public abstract class ExcelModuleObject : IExcelModuleObject
    {
        private string objectIdentifier;

        protected ExcelModuleObject()
        {
        }

        public string ObjectGrouping { get; set; }

        public string ObjectName { get; set; }

        private string defaultObjectIdentifier =>
            $"{ObjectGrouping} - Row #{RowNumber} - {ObjectName}";

        /// <summary>
        /// Returns the stored value unless it is null, empty or whitespace; otherwise it builds
        /// one, e.g. grouping "Nodes", row 5 and name "N1" give "Nodes - Row #5 - N1".
        /// </summary>
        public virtual string ObjectIdentifier
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(objectIdentifier))
                {
                    return objectIdentifier;
                }

                return defaultObjectIdentifier;
            }

            set
            {
                objectIdentifier = value;
            }
        }

        public int RowNumber { get; set; }
    }
}
