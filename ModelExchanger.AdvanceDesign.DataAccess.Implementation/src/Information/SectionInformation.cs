using System.Collections.Generic;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Information
{
    /// <summary>
    /// Holds the <see cref="InstanceInformation"/> objects of a section to import.
    /// </summary>
    public sealed class SectionInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SectionInformation"/> class.
        /// </summary>
        public SectionInformation()
        {
            Instances = new List<InstanceInformation>();
        }

        /// <summary>
        /// Gets or sets the instances.
        /// </summary>
        /// <value>
        /// The instances.
        /// </value>
        public List<InstanceInformation> Instances { get; set; }
    }
}
