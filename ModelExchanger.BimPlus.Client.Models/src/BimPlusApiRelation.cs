/*
 * Describes a relation by a type string, a parent object id (read and written under the JSON name
 * "parent") and an attributes object, which the constructor creates so that it starts non-null.
 * Equality and the hash code both use all three values.
 */
using System;
using Newtonsoft.Json;

namespace ModelExchanger.BimPlus.Client.Models
{
    public sealed class BimPlusApiRelation : IEquatable<BimPlusApiRelation>
    {
        public BimPlusApiRelation()
        {
            Attributes = new BimPlusApiRelationAttributes();
        }

        public string Type { get; set; }

        [JsonProperty("parent")]
        public Guid ParentId { get; set; }

        public BimPlusApiRelationAttributes Attributes { get; set; }

        public bool Equals(BimPlusApiRelation other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            // object.Equals treats two null attribute objects as equal, and otherwise calls the
            // Equals of the attributes type.
            return string.Equals(Type, other.Type) && ParentId.Equals(other.ParentId) && Equals(Attributes, other.Attributes);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;

            return obj is BimPlusApiRelation other && Equals(other);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-xor wrap around on overflow instead of throwing. A
            // null Type or Attributes adds 0, so a relation with both null hashes to
            // ParentId.GetHashCode().
            unchecked
            {
                var hashCode = Type != null ? Type.GetHashCode() : 0;
                hashCode = (hashCode*397) ^ ParentId.GetHashCode();
                hashCode = (hashCode*397) ^ (Attributes != null ? Attributes.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
