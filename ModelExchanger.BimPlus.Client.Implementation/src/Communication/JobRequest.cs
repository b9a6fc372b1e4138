using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// A job as it is sent; JobData lists the attachment ids separated by '|'.
    /// </summary>
    internal sealed class JobRequest
    {
        public Guid? Id { get; set; }
        public string Type { get; set; }
        public Guid ProjectId { get; set; }
        public Guid ModelId { get; set; }
        public int AlterObjectCount { get; set; }
        public string Status { get; set; }
        public string JobData { get; set; }
    }
}
