using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// A free attribute definition as it is read; the flags arrive as 1 or 0.
    /// </summary>
    internal sealed class FreeAttributeResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid? Parent { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public string ControlType { get; set; }
        /// <summary>
        /// Typed object, so its runtime type is whatever the reader produced.
        /// </summary>
        public object DefaultValue { get; set; }
        public Guid? UnitId { get; set; }
        public string Unit { get; set; }
        /// <summary>
        /// Read as an int, so a value other than 1 or 0 is kept as read rather than rejected.
        /// </summary>
        public int Changeable { get; set; }
        public string EnumDefinition { get; set; }
        public int? Decimal { get; set; }
        public int Visible { get; set; }
        public double? MaxValue { get; set; }
        public double? MinValue { get; set; }
    }
}
