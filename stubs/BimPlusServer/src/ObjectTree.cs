// Part of the stand-in for the remote BIM server: the objects it holds, flat and in creation order.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BimPlusServer
{
    /// <summary>
    /// Objects as stored JSON (id, elementType, type, parentId, layerId, name, attributes,
    /// relations; no children), each tied to its parent by "parentId".
    /// </summary>
    internal sealed class ObjectTree
    {
        private readonly List<JObject> order = new List<JObject>();
        private readonly Dictionary<Guid, JObject> byId = new Dictionary<Guid, JObject>();

        public static Guid? IdOf(JToken obj, string property)
        {
            var value = obj?[property];
            return value != null && value.Type != JTokenType.Null && Guid.TryParse(value.ToString(), out var id) ? id : (Guid?)null;
        }

        public JObject Get(Guid id)
        {
            return byId.TryGetValue(id, out var obj) ? obj : null;
        }

        public void Add(Guid id, JObject obj)
        {
            byId.Add(id, obj);
            order.Add(obj);
        }

        /// <summary>
        /// The objects by their parent, each list in creation order.
        /// </summary>
        public ILookup<Guid?, JObject> ByParent()
        {
            return order.ToLookup(x => IdOf(x, "parentId"));
        }

        /// <summary>
        /// All objects below <paramref name="id"/>, parents before their children.
        /// </summary>
        public IReadOnlyList<JObject> DescendantsOf(Guid id)
        {
            var children = ByParent();
            var result = new List<JObject>();
            var seen = new HashSet<Guid> { id };
            var queue = new Queue<Guid>(new[] { id });
            while (queue.Count > 0)
            {
                foreach (var child in children[queue.Dequeue()])
                {
                    var childId = IdOf(child, "id").Value;
                    if (seen.Add(childId))
                    {
                        result.Add(child);
                        queue.Enqueue(childId);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the object and everything below it; false when it is not held.
        /// </summary>
        public bool RemoveSubtree(Guid id)
        {
            var root = Get(id);
            if (root == null)
            {
                return false;
            }

            foreach (var obj in DescendantsOf(id).Append(root))
            {
                byId.Remove(IdOf(obj, "id").Value);
                order.Remove(obj);
            }

            return true;
        }

        /// <summary>
        /// A deep copy of the object and everything below it (empty when it is not held).
        /// </summary>
        public ObjectTree CopySubtree(Guid id)
        {
            var copy = new ObjectTree();
            var root = Get(id);
            if (root != null)
            {
                foreach (var obj in new[] { root }.Concat(DescendantsOf(id)))
                {
                    copy.Add(IdOf(obj, "id").Value, (JObject)obj.DeepClone());
                }
            }

            return copy;
        }
    }
}
