using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// The "element" group: the division an object belongs to and, optionally, its logical
    /// parent (the project).
    /// </summary>
    public class BimPlusApiObjectElementAttributes
    {
        public BimPlusApiObjectElementAttributes()
        {
        }

        public BimPlusApiObjectElementAttributes(Guid divisionId, Guid? logParentId)
        {
            DivisionId = divisionId;
            LogParentId = logParentId;
        }

        public Guid DivisionId { get; set; }

        public Guid? LogParentId { get; set; }
    }
}
