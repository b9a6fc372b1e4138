using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// The value one object holds for one attribute.
    /// </summary>
    public sealed class BimPlusApiObjectIdValue<TValue>
    {
        public BimPlusApiObjectIdValue(Guid id, TValue value)
        {
            Id = id;
            Value = value;
        }

        public Guid Id { get; }
        public TValue Value { get; }
    }
}
