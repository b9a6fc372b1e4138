// Part of the stand-in for the remote BIM server: a division with its revisions.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace BimPlusServer
{
    /// <summary>
    /// A division as answered ({id, name, projectId, topologyId}), its revisions and the frozen
    /// state of each revision that a newer one has superseded.
    /// </summary>
    internal sealed class StoredDivision
    {
        public StoredDivision(Guid id, JObject info)
        {
            Id = id;
            Info = info;
        }

        public Guid Id { get; }

        public JObject Info { get; }

        public List<JObject> Revisions { get; } = new List<JObject>();

        /// <summary>
        /// The topology tree as it was when the revision after the key was created.
        /// </summary>
        public Dictionary<int, ObjectTree> Frozen { get; } = new Dictionary<int, ObjectTree>();
    }
}
