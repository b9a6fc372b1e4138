/*
 * Immutable team record. Equality compares id, slug, name and display name with ordinal,
 * case-sensitive string checks, while the hash code uses only the id.
 */
using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    public sealed class BimPlusApiTeam : IEquatable<BimPlusApiTeam>
    {
        public BimPlusApiTeam(Guid id, string slug, string name, string displayName)
        {
            Id = id;
            Slug = slug;
            Name = name;
            DisplayName = displayName;
        }

        public Guid Id { get; }
        public string Slug { get; }
        public string Name { get; }
        public string DisplayName { get; }

        public bool Equals(BimPlusApiTeam other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            return Id.Equals(other.Id) && string.Equals(Slug, other.Slug) && string.Equals(Name, other.Name) && string.Equals(DisplayName, other.DisplayName);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;

            return obj is BimPlusApiTeam team && Equals(team);
        }

        /// <summary>
        /// Hashing only Id stays consistent with Equals, because equal teams always share an Id.
        /// Two teams with the same Id but different names get the same hash and still compare
        /// unequal.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
