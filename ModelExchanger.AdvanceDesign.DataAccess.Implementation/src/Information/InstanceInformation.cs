using System.Collections.Generic;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Information
{
    /// <summary>
    /// Holds the <see cref="IPropertyInformation"/> objects of a single instance to import.
    /// </summary>
    public sealed class InstanceInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstanceInformation"/> class.
        /// </summary>
        public InstanceInformation()
        {
            // This list starts empty; the information service fills it and then removes the
            // properties it cannot place.
            Properties = new List<IPropertyInformation>();
        }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public List<IPropertyInformation> Properties { get; set; }
    }
}
