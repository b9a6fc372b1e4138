namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers.Infrastructure
{
    /// <summary>
    /// Contains <see cref="AdvanceDesignSection"/> information for the <see cref="AdvanceDesignBaseSectionReader"/> class.
    /// </summary>
    public sealed class SectionNameInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SectionNameInformation"/> class.
        /// </summary>
        /// <param name="depth">The depth.</param>
        /// <param name="name">The name.</param>
        public SectionNameInformation(int depth,
                                      string name)
        {
            // Values are stored as given, with no checks.
            Depth = depth;
            Name = name;
        }

        /// <summary>
        /// Gets the depth.
        /// </summary>
        /// <value>
        /// The depth.
        /// </value>
        public int Depth { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; private set; }
    }
}
