// Part of the stand-in for the remote BIM server: the element types it treats specially.
using System;
using System.Collections.Generic;
using System.Linq;

namespace BimPlusServer
{
    /// <summary>
    /// Element type ids the server gives its own objects, and the type groups the client may name in
    /// a "type=" filter.
    /// </summary>
    internal static class ElementTypes
    {
        public static readonly Guid Project = new Guid("8d27ae6d-3c9a-4201-8a4d-bf0225861788");
        public static readonly Guid Division = new Guid("d55baf95-10fe-456e-a6de-13ac32614770");
        public static readonly Guid TopologyDivision = new Guid("e003e080-f21b-4f8a-8c4c-4c9c5026cf50");
        public static readonly Guid TopologyItem = new Guid("d72696e0-6f5e-4883-a54d-f36ccb3b5f3b");

        /// <summary>
        /// The structural analysis discipline: every element that no narrower group below claims.
        /// </summary>
        private static readonly Guid StructuralAnalysis = new Guid("f8a4b995-4c06-4b0e-b4d2-4e68f56a8496");

        private static readonly Dictionary<Guid, Guid[]> Groups = new Dictionary<Guid, Guid[]>
        {
            // structural point loads: point action, point moment, free point action
            [new Guid("534afc24-f392-4da9-ba90-44c66a0f8c1e")] = new[] { new Guid("1544b6ea-88f1-4d3b-948f-04bf0bcadd95"), new Guid("61eae60e-adce-46e6-8a6f-50ce65cae65b"), new Guid("13e307cb-9c40-4b0b-b860-5d03d675c11f") },
            // analysis result groups: curve reactions
            [new Guid("67e1b7bc-c418-421a-8eb0-77438889e5bd")] = new[] { new Guid("026d4160-ff70-4844-b354-1d004413fd2d") },
        };

        public static bool IsTopologyNode(Guid? elementType)
        {
            return elementType == TopologyDivision || elementType == TopologyItem;
        }

        /// <summary>
        /// Whether an element of <paramref name="elementType"/> is of the type or type group
        /// <paramref name="type"/>.
        /// </summary>
        public static bool IsOfType(Guid? elementType, Guid type)
        {
            if (elementType == type)
            {
                return true;
            }

            if (Groups.TryGetValue(type, out var members))
            {
                return elementType != null && members.Contains(elementType.Value);
            }

            return type == StructuralAnalysis && !Groups.Values.Any(x => elementType != null && x.Contains(elementType.Value));
        }
    }
}
