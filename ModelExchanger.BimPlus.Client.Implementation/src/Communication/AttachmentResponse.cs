using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// The stored attachment.
    /// </summary>
    internal sealed class AttachmentResponse
    {
        public Guid Id { get; set; }
    }
}
