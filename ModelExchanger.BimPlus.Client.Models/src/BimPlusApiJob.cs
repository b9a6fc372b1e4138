using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// A server job that processes uploaded attachments of a division. Id, number and lock state
    /// come from the server once the job is created.
    /// </summary>
    public class BimPlusApiJob
    {
        public BimPlusApiJob(Guid projectId, Guid modelId, int alterObjectCount)
        {
            ProjectId = projectId;
            ModelId = modelId;
            AlterObjectCount = alterObjectCount;
            Attachments = new Guid[0];
        }

        public Guid? Id { get; set; }

        public string Type { get; set; }

        public Guid ProjectId { get; }

        public Guid ModelId { get; }

        public int AlterObjectCount { get; }

        public string Status { get; set; }

        public int JobNumber { get; set; }

        public bool Locked { get; set; }

        /// <summary>
        /// Ids of the attachments the job processes; empty, not null, until they are set.
        /// </summary>
        public Guid[] Attachments { get; set; }
    }
}
