using GarveNor.FluentValidation;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers.Infrastructure
{
    /// <summary>
    /// A <see cref="IObjectIdentifier"/> that represents values that need to be validated from a <see cref="AdvanceDesignSection"/>.
    /// </summary>
    /// <seealso cref="IObjectIdentifier" />
    public sealed class AdvanceDesignSectionIdentifier : IObjectIdentifier
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvanceDesignSectionIdentifier"/> class.
        /// </summary>
        /// <param name="name">The name of the section.</param>
        public AdvanceDesignSectionIdentifier(string name)
        {
            // The section name serves as the grouping, so warnings raised about a whole section
            // group with the rows of that section.
            ObjectGrouping = name;
            ObjectName = $"Section: '{name}'";
            // No identifier is set because the whole section is meant, not one row.
            ObjectIdentifier = null;
        }

        /// <summary>
        /// Gets or sets the object's grouping.
        /// </summary>
        /// <value>
        /// The object's grouping.
        /// </value>
        public string ObjectGrouping { get; set; }

        /// <summary>
        /// Gets or sets the object's name.
        /// </summary>
        /// <value>
        /// The object's name. If value is used for naming, make sure it verifies for an XML element's name.
        /// </value>
        public string ObjectName { get; set; }

        /// <summary>
        /// Gets or sets the object's identifier.
        /// </summary>
        /// <value>
        /// The object's identifier, can be null, empty or white spaces.
        /// </value>
        public string ObjectIdentifier { get; set; }
    }
}
