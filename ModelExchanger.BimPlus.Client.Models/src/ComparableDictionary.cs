using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// Dictionary with value equality: equal when both hold the same keys with equal values,
    /// whatever the order they were added in.
    /// </summary>
    public sealed class ComparableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IEquatable<ComparableDictionary<TKey, TValue>>
    {
        public bool Equals(ComparableDictionary<TKey, TValue> other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (Count != other.Count) return false;

            foreach (var pair in this)
            {
                if (!other.TryGetValue(pair.Key, out var value) || !Equals(pair.Value, value))
                {
                    return false;
                }
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            return obj is ComparableDictionary<TKey, TValue> other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Xor does not depend on the order of the entries, so equal dictionaries hash alike.
            var hashCode = 0;
            foreach (var pair in this)
            {
                hashCode ^= pair.Key.GetHashCode() ^ (pair.Value != null ? pair.Value.GetHashCode() : 0);
            }

            return hashCode;
        }
    }
}
