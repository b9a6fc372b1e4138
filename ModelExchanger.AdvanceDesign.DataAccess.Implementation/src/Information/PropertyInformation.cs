using GarveNor.CodeContracts;
using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
using System;
using System.Collections.Generic;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Information
{
    /// <summary>
    /// The <see cref="IPropertyInformation"/> implementation.
    /// </summary>
    /// <seealso cref="IPropertyInformation" />
    public sealed class PropertyInformation : IPropertyInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyInformation"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public PropertyInformation(IAdvanceDesignObjectPropertyConfiguration configuration)
        {
            Configuration = Guard.IsNotNull(configuration, nameof(configuration));
            // This list starts empty and is filled when columns are matched; if it stays empty,
            // the property is removed as unplaced.
            Columns = new List<IColumnInformation>();
        }

        /// <summary>
        /// Gets the <see cref="IPropertyInformation"/>'s <see cref="IAdvanceDesignObjectPropertyConfiguration"/>.
        /// </summary>
        /// <value>
        /// The <see cref="IPropertyInformation"/>'s <see cref="IAdvanceDesignObjectPropertyConfiguration"/>.
        /// </value>
        public IAdvanceDesignObjectPropertyConfiguration Configuration { get; }

        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        /// <value>
        /// The columns.
        /// </value>
        public List<IColumnInformation> Columns { get; set; }
        /// <summary>
        /// The reader picks how to read a value from ReadAsType, which need not be the property's
        /// declared type.
        /// </summary>
        public Type PropertyType => Configuration.ReadAsType;

        /// <summary>
        /// Determines whether position is the configured position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns>
        /// <c>true</c> if it has been set to <paramref name="position"/>, <c>false</c> otherwise.
        /// </returns>
        public bool IsPositionMatch(int position) => Configuration.Position == position;

        /// <summary>
        /// Determines whether position is <see cref="IPropertyInformation.PositionFromEnd"/>.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns>
        /// <c>true</c> if it has been set to <paramref name="position"/>, <c>false</c> otherwise.
        /// </returns>
        public bool IsPositionFromEndMatch(int position) => Configuration.PositionFromEnd == position;
    }
}
