namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// Body that creates or renames a revision.
    /// </summary>
    internal sealed class RevisionRequest
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
