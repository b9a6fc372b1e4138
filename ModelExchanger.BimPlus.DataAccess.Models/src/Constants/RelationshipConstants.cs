/*
 * Groups relationship string constants: Connections holds lowercase hyphenated role keys, and
 * Types holds PascalCase relationship type names.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Constants
{
    public static class RelationshipConstants
    {
        /// <summary>
        /// Every role key shares the connection- prefix; as const fields their values are compiled
        /// into calling code, so a change needs callers rebuilt.
        /// </summary>
        public static class Connections
        {
            public const string RelatingElement = "connection-relatingelement";

            public const string RelatedElement = "connection-relatedelement";

            public const string Node = "connection-node";

            public const string Element = "connection-element";

            public const string Group = "connection-group";
        }

        /// <summary>
        /// Each value equals its own field name, so nameof would give the same text.
        /// </summary>
        public static class Types
        {
            public const string RelConnectsElements = "RelConnectsElements";

            public const string RelConnectsStructuralMember = "RelConnectsStructuralMember";

            public const string RelConnectsWithEccentricity = "RelConnectsWithEccentricity";

            public const string RelConnectsStructuralActivity = "RelConnectsStructuralActivity";

            public const string RelAssignsToGroup = "RelAssignsToGroup";
        }
    }
}
