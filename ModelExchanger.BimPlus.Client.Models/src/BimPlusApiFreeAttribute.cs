using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// Definition of a free (user-defined) attribute of a team.
    /// </summary>
    public class BimPlusApiFreeAttribute
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid? ParentId { get; set; }

        public string Type { get; set; }

        public string Description { get; set; }

        public string ControlType { get; set; }

        public object DefaultValue { get; set; }

        public Guid? UnitId { get; set; }

        public string Unit { get; set; }

        public bool Changeable { get; set; }

        /// <summary>
        /// Allowed values as "key|value;key|value", or null.
        /// </summary>
        public string EnumDefinition { get; set; }

        public int? Decimal { get; set; }

        public bool Visible { get; set; }

        public double? MaxValue { get; set; }

        public double? MinValue { get; set; }
    }
}
