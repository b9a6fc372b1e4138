using GarveNor.FluentConfiguration;
using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations
{
    /// <summary>
    /// <see cref="IAdvanceDesignObjectConfigurator"/> implementation.
    /// </summary>
    /// <seealso cref="ObjectConfigurator{IAdvanceDesignObjectConfiguration}" />
    /// <seealso cref="IAdvanceDesignObjectConfigurator" />
    public sealed class AdvanceDesignObjectConfigurator
        : ObjectConfigurator<IAdvanceDesignObjectConfiguration>, IAdvanceDesignObjectConfigurator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvanceDesignObjectConfigurator"/> class.
        /// </summary>
        /// <param name="configurations">The configurations.</param>
        public AdvanceDesignObjectConfigurator(IReadOnlyList<IAdvanceDesignObjectConfiguration> configurations)
            : base(configurations)
        {
        }

        /// <summary>
        /// Gets the type from a section name.
        /// </summary>
        /// <param name="section">The section.</param>
        public Type GetTypeFromSection(string section)
        {
            // SingleOrDefault throws when two configurations share a section name, so section
            // names must be unique.
            IAdvanceDesignObjectConfiguration configuration = Configurations.SingleOrDefault(config => config.Section == section);

            // An unknown section gives null and no exception.
            return configuration?.ConfiguredType;
        }
    }
}
