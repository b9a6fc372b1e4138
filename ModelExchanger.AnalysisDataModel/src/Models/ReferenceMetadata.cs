using System;

namespace ModelExchanger.AnalysisDataModel.Models
{
    /// <summary>
    /// One end of a reference between two objects of a structural analysis model, stored under the Id of the
    /// other end: <see cref="IsTarget"/> is true when <see cref="ObjectId"/> is the object referred to, false when it
    /// is the object that refers.
    /// </summary>
    public sealed class ReferenceMetadata : IEquatable<ReferenceMetadata>
    {
        public ReferenceMetadata(Guid objectId, bool isTarget)
        {
            ObjectId = objectId;
            IsTarget = isTarget;
        }

        /// <summary>
        /// Gets the Id of the object at the other end of the reference.
        /// </summary>
        public Guid ObjectId { get; }

        /// <summary>
        /// Gets whether <see cref="ObjectId"/> is the object referred to.
        /// </summary>
        public bool IsTarget { get; }

        public bool Equals(ReferenceMetadata other)
        {
            return other != null && ObjectId == other.ObjectId && IsTarget == other.IsTarget;
        }

        public override bool Equals(object obj) => Equals(obj as ReferenceMetadata);

        public override int GetHashCode()
        {
            unchecked
            {
                return (ObjectId.GetHashCode() * 397) ^ IsTarget.GetHashCode();
            }
        }
    }
}
