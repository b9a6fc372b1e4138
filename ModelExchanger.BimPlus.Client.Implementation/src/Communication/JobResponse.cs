using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// A job as the server keeps it.
    /// </summary>
    internal sealed class JobResponse
    {
        public Guid Id { get; set; }
        public Guid ProjectId { get; set; }
        public Guid ModelId { get; set; }
        public int AlterObjectCount { get; set; }
        /// <summary>
        /// Kept as raw text. No enum limits its values.
        /// </summary>
        public string Status { get; set; }
        public int JobNumber { get; set; }
        /// <summary>
        /// False unless it is set.
        /// </summary>
        public bool Locked { get; set; }
    }
}
