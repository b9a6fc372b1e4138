using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// The attributes of a relation: its name and order, and the objects it connects keyed by
    /// connection kind. Value equality over the name, the order number and the connections.
    /// </summary>
    public sealed class BimPlusApiRelationAttributes : IEquatable<BimPlusApiRelationAttributes>
    {
        public BimPlusApiObjectGeneralAttributes General { get; set; }

        public ComparableDictionary<string, object> Connections { get; set; }

        public bool Equals(BimPlusApiRelationAttributes other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            return string.Equals(General?.Name, other.General?.Name) && Equals(General?.OrderNumber, other.General?.OrderNumber) && Equals(Connections, other.Connections);
        }

        public override bool Equals(object obj)
        {
            return obj is BimPlusApiRelationAttributes other && Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = General?.Name != null ? General.Name.GetHashCode() : 0;
                hashCode = (hashCode*397) ^ (General?.OrderNumber ?? 0);
                hashCode = (hashCode*397) ^ (Connections != null ? Connections.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
