namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// The signed-in user's rights in a project.
    /// </summary>
    internal sealed class RightsResponse
    {
        public bool ProjectAdmin { get; set; }
        public bool ProjectDelete { get; set; }
        public bool ProjectEdit { get; set; }
        public bool ModelsCreate { get; set; }
        public bool ModelsViewAll { get; set; }
    }
}
