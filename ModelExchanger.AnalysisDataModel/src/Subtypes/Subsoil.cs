/*
 * Describes a named subsoil by its stiffness values C1X, C1Y, Stiffness, C2X and C2Y, plus a
 * free-text Description and a C1Z text that defaults to "Linear". Equality needs identical strings
 * and stiffness values within an absolute 1e-05. UniqueName builds a text key from all these
 * fields.
 */
using System;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.Shared.Models.Infrastructure;
using UnitsNet;
using JetBrains.Annotations;

namespace ModelExchanger.AnalysisDataModel.Subtypes
{
    public sealed class Subsoil : IEquatable<Subsoil>, IHasName
    {
        public const string DefaultC1Z = "Linear";

        public string Description { get; set; } = string.Empty;

        public string C1Z { get; set; } = DefaultC1Z;


        [UsedImplicitly]
        private Subsoil()
        {
        }

        public Subsoil(
            string name,
            SpecificWeight c1x,
            SpecificWeight c1y,
            SpecificWeight stiffness,
            ForcePerLength c2x,
            ForcePerLength c2y
        )
        {
            // Only the constructor checks the name; the public setter accepts any later value.
            Guard.IsNotNullOrWhiteSpace(name, nameof(name));
            Name = name;
            C1X = c1x;
            C1Y = c1y;
            Stiffness = stiffness;
            C2X = c2x;
            C2Y = c2y;
        }

        public string Name { get; set; }

        /// <summary>
        /// Quantities are written in base units, N/m³ for C1X, C1Y and Stiffness and N/m for C2X
        /// and C2Y, formatted with the current culture; a name A with an empty Description begins
        /// with "A__".
        /// </summary>
        public string UniqueName =>
            $"{Name}_{Description}_{C1X.NewtonsPerCubicMeter}_{C1Y.NewtonsPerCubicMeter}_{C1Z}_{Stiffness.NewtonsPerCubicMeter}_{C2X.NewtonsPerMeter}_{C2Y.NewtonsPerMeter}";

        public SpecificWeight C1X { get; set; }

        public SpecificWeight C1Y { get; set; }

        public SpecificWeight Stiffness { get; set; }

        public ForcePerLength C2X { get; set; }

        public ForcePerLength C2Y { get; set; }

        public bool Equals(Subsoil other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            // Passes the private overload with its own reference check turned off.
            return EquatableHelp.EqualsHelp<Subsoil>(this, obj, other => Equals(other, false));
        }

        private bool Equals(Subsoil other, bool checkObjectReference)
        {
            if (checkObjectReference && EquatableHelp.CheckObjectReference(this, other))
            {
                return true;
            }

            if (other is null)
            {
                return false;
            }

            // Strings compare ordinally and case-sensitively, and each quantity must lie within an
            // absolute 1e-05 of its counterpart.
            return string.Equals(Name, other.Name) &&
                   string.Equals(Description, other.Description) &&
                   C1X.Equals(other.C1X, 1e-05, ComparisonType.Absolute) &&
                   C1Y.Equals(other.C1Y, 1e-05, ComparisonType.Absolute) &&
                   Stiffness.Equals(other.Stiffness, 1e-05, ComparisonType.Absolute) &&
                   string.Equals(C1Z, other.C1Z) &&
                   C2X.Equals(other.C2X, 1e-05, ComparisonType.Absolute) &&
                   C2Y.Equals(other.C2Y, 1e-05, ComparisonType.Absolute);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Throws when Name has been set to null afterwards; the stiffnesses are compared
                // within a tolerance, so they do not feed the hash.
                var hashCode = Name.GetHashCode();
                // A null Description or C1Z mixes in 1 instead of throwing.
                hashCode = (hashCode * 397) ^ (Description?.GetHashCode() ?? 1);
                hashCode = (hashCode * 397) ^ (C1Z?.GetHashCode() ?? 1);
                return hashCode;
            }
        }
    }
}
