using GarveNor.CodeContracts;
using GarveNor.FluentConfiguration;
using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Infrastructure;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations
{
    /// <summary>
    /// A class that holds configuration for an object read by an <see cref="IAdvanceDesignSectionReaderRepository"/>.
    /// </summary>
    /// <typeparam name="TObject">The type of object the class is configuring.</typeparam>
    /// <seealso cref="IAdvanceDesignObjectConfiguration"/>
    public abstract class AdvanceDesignObjectConfiguration<TObject>
        : ObjectConfiguration<IAdvanceDesignObjectPropertyConfiguration>, IAdvanceDesignObjectConfiguration
        where TObject : class, IAdvanceDesignModuleObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvanceDesignObjectConfiguration{TObject}"/> class.
        /// </summary>
        public AdvanceDesignObjectConfiguration()
            : base(typeof(TObject))
        {
        }

        /// <summary>
        /// Gets the section.
        /// </summary>
        /// <value>
        /// The section.
        /// </value>
        public string Section { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the object should be imported.
        /// </summary>
        /// <value>
        ///   <c>true</c> if such; otherwise, <c>false</c>.
        /// </value>
        public bool Import { get; private set; } = true;

        /// <summary>
        /// Configures the section on which the object will be read from and written to.
        /// </summary>
        /// <param name="sectionName">The name of the section.</param>
        public void HasSection(string sectionName)
        {
            // Blank names are rejected; the configurator matches sections by exact string
            // equality.
            Section = Guard.IsNotNullOrWhiteSpace(sectionName, nameof(sectionName));
        }

        /// <summary>
        /// Toggles import of the object.
        /// </summary>
        /// <param name="import">If set to <c>true</c>, import. Otherwise, turn off.</param>
        public void ShouldImport(bool import)
        {
            // Import is true by default.
            Import = import;
        }

        /// <summary>
        /// Configurations the section type supported.
        /// </summary>
        /// <param name="type">The type that the object supports.</param>
        public void HasSectionType(AdvanceDesignSectionType type)
        {
            // Until this is called, SectionType keeps the enum's default value, and the
            // information service throws on any value it does not handle.
            SectionType = Guard.IsDefined(type, nameof(type));
        }

        /// <summary>
        /// Gets the type of the section.
        /// </summary>
        /// <value>
        /// The type of the section.
        /// </value>
        public AdvanceDesignSectionType SectionType { get; private set; }

        /// <summary>
        /// Configures a property.
        /// </summary>
        /// <typeparam name="TValue">The type of the value being configured.</typeparam>
        /// <param name="propertyToConfigure">The property to configure.</param>
        /// <returns>The newly configured property's configuration.</returns>
        public AdvanceDesignObjectPropertyConfiguration<TObject, TValue, AdvanceDesignObjectConfiguration<TObject>> Property<TValue>(Expression<Func<TObject, TValue>> propertyToConfigure)
        {
            // A new configuration is built each time, but it is only kept when no equal one exists
            // yet.
            AdvanceDesignObjectPropertyConfiguration<TObject, TValue, AdvanceDesignObjectConfiguration<TObject>> config = new AdvanceDesignObjectPropertyConfiguration<TObject, TValue, AdvanceDesignObjectConfiguration<TObject>>(propertyToConfigure, this);

            // Check for any existing configurations
            AdvanceDesignObjectPropertyConfiguration<TObject, TValue, AdvanceDesignObjectConfiguration<TObject>> existingConfiguration = (AdvanceDesignObjectPropertyConfiguration<TObject, TValue, AdvanceDesignObjectConfiguration<TObject>>)ConfiguredProperties.SingleOrDefault(predicate => predicate.Equals(config));

            if (existingConfiguration == null)
            {
                // If we do not have it, add it.
                ConfiguredProperties.Add(config);

                return config;
            }

            return existingConfiguration;
        }
    }
}
