// Part of the stand-in for the remote BIM server: what it has been sent, kept in memory, and the answers drawn from it.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BimPlusServer
{
    /// <summary>
    /// One user, one team, and the projects, divisions, revisions and objects created through the
    /// API. Every method answers null for something that does not exist (the routes turn that into
    /// 404). Revision N is the division's state from the creation of N until the creation of N + 1;
    /// creating N + 1 freezes that state, so reading N afterwards gives it back.
    /// </summary>
    internal sealed class BimPlusStore
    {
        private readonly object gate = new object();
        private readonly string user;
        private readonly string password;
        private readonly JObject team;
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly List<JObject> projects = new List<JObject>();
        private readonly List<StoredDivision> divisions = new List<StoredDivision>();
        private readonly ObjectTree live = new ObjectTree();
        private readonly Dictionary<Guid, JObject> freeAttributes = new Dictionary<Guid, JObject>();

        public BimPlusStore(string user, string password, string teamSlug)
        {
            this.user = user;
            this.password = password;
            team = new JObject { ["id"] = Guid.NewGuid().ToString(), ["slug"] = teamSlug, ["name"] = teamSlug, ["displayName"] = teamSlug };
        }

        public string TeamSlug => (string)team["slug"];

        #region Sign-in

        public JObject Authorize(JObject request)
        {
            if ((string)request["userId"] != user || (string)request["password"] != password)
            {
                return null;
            }

            var token = Guid.NewGuid().ToString("N");
            lock (gate)
            {
                tokens.Add(token);
            }

            // The stub keeps a token valid until it is logged out or the server stops, whatever
            // expires_in says; Bimplus tokens lapse after that time.
            return new JObject { ["access_token"] = token, ["expires_in"] = 3600 };
        }

        public void LogOut(string token)
        {
            lock (gate)
            {
                tokens.Remove(token ?? "");
            }
        }

        public bool IsSignedIn(string token)
        {
            lock (gate)
            {
                return token != null && tokens.Contains(token);
            }
        }

        public JArray Teams()
        {
            return new JArray(team.DeepClone());
        }

        #endregion

        #region Projects, divisions, revisions

        public JArray Projects()
        {
            lock (gate)
            {
                return new JArray(projects.Select(x => x.DeepClone()));
            }
        }

        public JObject Project(Guid id)
        {
            lock (gate)
            {
                return (JObject)FindProject(id)?.DeepClone();
            }
        }

        public JObject CreateProject(JObject request)
        {
            var id = Guid.NewGuid();
            var name = (string)request["name"];
            var rights = new JObject { ["projectAdmin"] = true, ["projectDelete"] = true, ["projectEdit"] = true, ["modelsCreate"] = true, ["modelsViewAll"] = true };
            var project = new JObject { ["id"] = id.ToString(), ["name"] = name, ["rights"] = rights };
            lock (gate)
            {
                projects.Add(project);
                live.Add(id, ServerObject(id, ElementTypes.Project, "Project", name, null));
                return (JObject)project.DeepClone();
            }
        }

        public JArray Divisions(Guid projectId)
        {
            lock (gate)
            {
                return FindProject(projectId) == null ? null : new JArray(divisions.Where(x => ObjectTree.IdOf(x.Info, "projectId") == projectId).Select(x => x.Info.DeepClone()));
            }
        }

        public JObject Division(Guid id)
        {
            lock (gate)
            {
                return (JObject)FindDivision(id)?.Info.DeepClone();
            }
        }

        public JObject CreateDivision(Guid projectId, JObject request)
        {
            var id = Guid.NewGuid();
            var name = (string)request["name"];
            lock (gate)
            {
                if (FindProject(projectId) == null)
                {
                    return null;
                }

                var division = new StoredDivision(id, new JObject { ["id"] = id.ToString(), ["name"] = name, ["projectId"] = projectId.ToString() });
                divisions.Add(division);
                live.Add(id, ServerObject(id, ElementTypes.Division, "Model", name, projectId));
                return (JObject)division.Info.DeepClone();
            }
        }

        public bool DeleteDivision(Guid id)
        {
            lock (gate)
            {
                var division = FindDivision(id);
                if (division == null)
                {
                    return false;
                }

                var topologyId = ObjectTree.IdOf(division.Info, "topologyId");
                if (topologyId != null)
                {
                    live.RemoveSubtree(topologyId.Value);
                }

                live.RemoveSubtree(id);
                divisions.Remove(division);
                return true;
            }
        }

        public JArray Revisions(Guid divisionId)
        {
            lock (gate)
            {
                return FindDivision(divisionId) is StoredDivision division ? new JArray(division.Revisions.Select(x => x.DeepClone())) : null;
            }
        }

        public JObject CreateRevision(Guid divisionId, JObject request)
        {
            lock (gate)
            {
                var division = FindDivision(divisionId);
                if (division == null)
                {
                    return null;
                }

                var number = division.Revisions.Count + 1;
                var topologyId = ObjectTree.IdOf(division.Info, "topologyId");
                division.Frozen[number - 1] = topologyId == null ? new ObjectTree() : live.CopySubtree(topologyId.Value);
                var revision = new JObject
                {
                    ["id"] = Guid.NewGuid().ToString(),
                    ["projectId"] = division.Info["projectId"],
                    ["divisionId"] = divisionId.ToString(),
                    ["name"] = request["name"],
                    ["revisionNr"] = number
                };
                if (request["description"] is JValue description && description.Type != JTokenType.Null)
                {
                    revision["description"] = description;
                }

                division.Revisions.Add(revision);
                return (JObject)revision.DeepClone();
            }
        }

        #endregion

        #region Objects

        /// <summary>
        /// One object, with its whole tree below it as "children" when <paramref name="children"/>.
        /// </summary>
        public JObject GetObject(Guid id, int? revision, bool children)
        {
            lock (gate)
            {
                var tree = View(id, revision);
                var obj = tree.Get(id);
                return obj == null ? null : Render(obj, children ? tree.ByParent() : null, false);
            }
        }

        /// <summary>
        /// The elements (not the topology folders) below <paramref name="rootId"/>, flat, of the type
        /// or type group <paramref name="type"/> and on the layer <paramref name="layer"/> where given.
        /// </summary>
        public JArray GetObjects(Guid rootId, int? revision, string type, string layer)
        {
            lock (gate)
            {
                var tree = View(rootId, revision);
                if (tree.Get(rootId) == null)
                {
                    return tree == live ? null : new JArray();
                }

                var typeId = type == null ? (Guid?)null : Guid.TryParse(type, out var parsed) ? parsed : Guid.Empty;
                var found = tree.DescendantsOf(rootId)
                    .Where(x => !ElementTypes.IsTopologyNode(ObjectTree.IdOf(x, "elementType")))
                    .Where(x => typeId == null || ElementTypes.IsOfType(ObjectTree.IdOf(x, "elementType"), typeId.Value))
                    .Where(x => layer == null || string.Equals((string)x["layerId"], layer, StringComparison.OrdinalIgnoreCase));
                return new JArray(found.Select(x => x.DeepClone()));
            }
        }

        /// <summary>
        /// The object with the tree below it, only its topology folders when <paramref name="hideElements"/>.
        /// </summary>
        public JObject Topology(Guid rootId, int? revision, bool hideElements)
        {
            lock (gate)
            {
                var tree = View(rootId, revision);
                var root = tree.Get(rootId);
                return root == null ? null : Render(root, tree.ByParent(), hideElements);
            }
        }

        /// <summary>
        /// {objectId: value} of the content attribute for the object (and everything below it when
        /// <paramref name="children"/>) where it is set.
        /// </summary>
        public JObject AttributeValues(Guid rootId, Guid attributeId, bool children, int? revision)
        {
            lock (gate)
            {
                var tree = View(rootId, revision);
                var root = tree.Get(rootId);
                if (root == null)
                {
                    return tree == live ? null : new JObject();
                }

                var result = new JObject();
                foreach (var obj in children ? new[] { root }.Concat(tree.DescendantsOf(rootId)) : new[] { root })
                {
                    if (obj["attributes"]?["content"] is JObject content && content.GetValue(attributeId.ToString(), StringComparison.OrdinalIgnoreCase) is JToken value)
                    {
                        result[(string)obj["id"]] = value.DeepClone();
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// The solids stored below <paramref name="rootId"/> (of <paramref name="elementType"/> where
        /// given) as geometry objects: the polyeder as it was sent, in place (identity matrix), with
        /// no project offset.
        /// </summary>
        public JObject Geometries(Guid rootId, int? revision, Guid? elementType)
        {
            lock (gate)
            {
                var tree = View(rootId, revision);
                var root = tree.Get(rootId);
                if (root == null)
                {
                    return tree == live ? null : new JObject { ["objects"] = new JArray(), ["projectOffset"] = new JObject { ["offSetX"] = 0, ["offSetY"] = 0, ["offSetZ"] = 0 } };
                }

                var identity = new JArray(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
                var objects = new[] { root }.Concat(tree.DescendantsOf(rootId))
                    .Where(x => elementType == null || ObjectTree.IdOf(x, "elementType") == elementType)
                    .Where(x => x["attributes"]?["geometry"]?["bytepolyeder"] is JValue)
                    .Select(x => new JObject
                    {
                        ["id"] = x["id"],
                        ["type"] = x["type"],
                        ["attributes"] = new JObject
                        {
                            ["geometry"] = new JObject { ["picture"] = x["attributes"]["geometry"]["bytepolyeder"], ["compress"] = x["attributes"]["geometry"]["compress"], ["matrix"] = identity.DeepClone() }
                        }
                    });
                return new JObject { ["objects"] = new JArray(objects), ["projectOffset"] = new JObject { ["offSetX"] = 0, ["offSetY"] = 0, ["offSetZ"] = 0 } };
            }
        }

        /// <summary>
        /// Creates the object (and its children); a TopologyDivision becomes its division's topology.
        /// </summary>
        public JObject CreateObject(JObject request)
        {
            lock (gate)
            {
                if (ObjectTree.IdOf(request, "id") is Guid id && live.Get(id) != null)
                {
                    return null;
                }

                return Render(Create(request, null), request["children"] is JArray ? live.ByParent() : null, false);
            }
        }

        /// <summary>
        /// Merges the request into the object: the fields and attribute values sent replace the stored
        /// ones (a null value removes one), relations are replaced when sent; children with a known id
        /// are merged the same way, the others are created.
        /// </summary>
        public JObject UpdateObject(Guid id, JObject request)
        {
            lock (gate)
            {
                var obj = live.Get(id);
                if (obj == null)
                {
                    return null;
                }

                Merge(obj, request, null);
                return Render(obj, null, false);
            }
        }

        public bool DeleteObject(Guid id)
        {
            lock (gate)
            {
                foreach (var division in divisions.Where(x => ObjectTree.IdOf(x.Info, "topologyId") == id))
                {
                    division.Info.Remove("topologyId");
                }

                return live.RemoveSubtree(id);
            }
        }

        #endregion

        #region Free attributes

        public JArray FreeAttributes()
        {
            lock (gate)
            {
                return new JArray(freeAttributes.Values.Select(x => x.DeepClone()));
            }
        }

        /// <summary>
        /// Stores the team's free attribute under its id: a new one (null when the id is taken), or with
        /// replace the one of that id (null when there is none).
        /// </summary>
        public JObject SaveFreeAttribute(Guid id, JObject request, bool replace)
        {
            lock (gate)
            {
                if (freeAttributes.ContainsKey(id) != replace)
                {
                    return null;
                }

                request["id"] = id.ToString();
                freeAttributes[id] = request;
                return (JObject)request.DeepClone();
            }
        }

        #endregion

        #region Helpers

        private JObject FindProject(Guid id)
        {
            return projects.FirstOrDefault(x => ObjectTree.IdOf(x, "id") == id);
        }

        private StoredDivision FindDivision(Guid id)
        {
            return divisions.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// The objects to answer from: the frozen state of the object's division at
        /// <paramref name="revision"/> where a newer revision has frozen it, else the current ones.
        /// </summary>
        private ObjectTree View(Guid id, int? revision)
        {
            if (revision != null)
            {
                var divisionId = ObjectTree.IdOf(live.Get(id)?["attributes"]?["element"], "divisionid");
                foreach (var division in divisions)
                {
                    if (division.Frozen.TryGetValue(revision.Value, out var tree) && (tree.Get(id) != null || division.Id == divisionId))
                    {
                        return tree;
                    }
                }
            }

            return live;
        }

        private static JObject ServerObject(Guid id, Guid elementType, string type, string name, Guid? parentId)
        {
            var now = DateTime.UtcNow.ToString("o");
            var obj = new JObject { ["id"] = id.ToString(), ["elementType"] = elementType.ToString(), ["type"] = type, ["name"] = name };
            if (parentId != null)
            {
                obj["parentId"] = parentId.ToString();
            }

            obj["attributes"] = new JObject
            {
                ["general"] = new JObject { ["name"] = name },
                ["objectlog"] = new JObject { ["created"] = now, ["modified"] = now }
            };
            return obj;
        }

        private JObject Create(JObject request, Guid? parentId)
        {
            var id = ObjectTree.IdOf(request, "id") ?? Guid.NewGuid();
            var now = DateTime.UtcNow.ToString("o");
            var obj = new JObject { ["id"] = id.ToString(), ["attributes"] = new JObject { ["objectlog"] = new JObject { ["created"] = now, ["modified"] = now } } };
            live.Add(id, obj);
            Merge(obj, request, parentId);

            if (ObjectTree.IdOf(obj, "elementType") == ElementTypes.TopologyDivision
                && FindDivision(ObjectTree.IdOf(obj["attributes"]["element"], "divisionid") ?? Guid.Empty) is StoredDivision division)
            {
                division.Info["topologyId"] = id.ToString();
            }

            return obj;
        }

        private void Merge(JObject obj, JObject request, Guid? parentId)
        {
            foreach (var field in new[] { "elementType", "type", "parentId", "layerId", "name" })
            {
                if (request[field] is JValue value && value.Type != JTokenType.Null)
                {
                    obj[field] = value.DeepClone();
                }
            }

            if (obj["parentId"] == null && parentId != null)
            {
                obj["parentId"] = parentId.ToString();
            }

            var attributes = (JObject)obj["attributes"];
            if (request["attributes"] is JObject groups)
            {
                foreach (var group in groups.Properties())
                {
                    if (!(group.Value is JObject values))
                    {
                        attributes[group.Name] = group.Value.DeepClone();
                        continue;
                    }

                    if (!(attributes[group.Name] is JObject stored))
                    {
                        attributes[group.Name] = stored = new JObject();
                    }

                    foreach (var value in values.Properties())
                    {
                        if (value.Value.Type == JTokenType.Null)
                        {
                            stored.Remove(value.Name);
                        }
                        else
                        {
                            stored[value.Name] = value.Value.DeepClone();
                        }
                    }
                }
            }

            // Folders are sent with their name in the general group only.
            if (obj["name"] == null && attributes["general"]?["name"] is JValue name && name.Type == JTokenType.String)
            {
                obj["name"] = name.DeepClone();
            }

            if (request["relations"] is JArray relations)
            {
                obj["relations"] = relations.DeepClone();
            }

            if (attributes["objectlog"] is JObject log)
            {
                log["modified"] = DateTime.UtcNow.ToString("o");
            }

            if (request["children"] is JArray children)
            {
                var id = ObjectTree.IdOf(obj, "id").Value;
                foreach (var child in children.OfType<JObject>())
                {
                    if (live.Get(ObjectTree.IdOf(child, "id") ?? Guid.Empty) is JObject existing)
                    {
                        Merge(existing, child, id);
                    }
                    else
                    {
                        Create(child, id);
                    }
                }
            }
        }

        /// <summary>
        /// A copy of the object for an answer, with the tree below it as "children" when
        /// <paramref name="byParent"/> is given (only the topology folders when
        /// <paramref name="foldersOnly"/>).
        /// </summary>
        private static JObject Render(JObject obj, ILookup<Guid?, JObject> byParent, bool foldersOnly)
        {
            var copy = (JObject)obj.DeepClone();
            if (byParent != null)
            {
                var children = byParent[ObjectTree.IdOf(obj, "id")].Where(x => !foldersOnly || ElementTypes.IsTopologyNode(ObjectTree.IdOf(x, "elementType")));
                copy["children"] = new JArray(children.Select(x => Render(x, byParent, foldersOnly)));
            }

            return copy;
        }

        #endregion
    }
}
