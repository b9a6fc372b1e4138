namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// Body that creates a project.
    /// </summary>
    internal sealed class ProjectRequest
    {
        public string Name { get; set; }
    }
}
