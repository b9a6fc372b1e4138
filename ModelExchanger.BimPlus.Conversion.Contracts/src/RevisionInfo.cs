namespace ModelExchanger.BimPlus.Conversion.Contracts
{
    using GarveNor.CodeContracts;

    /// <summary>
    /// Model for a revision
    /// </summary>
    public class RevisionInfo
    {
        public string Name { get; }

        public string Description { get; }

        /// <summary>
        /// Creates a new instance of type <see cref="RevisionInfo"/> 
        /// </summary>
        public RevisionInfo(string name, string description)
        {
            // Construction throws on a null, empty or whitespace name, so every revision has a
            // usable name; the description may be null.
            this.Name = Guard.IsNotNullOrWhiteSpace(name, nameof(name));
            this.Description = description;
        }
    }
}
