using System.Collections.Generic;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces
{
    /// <summary>
    /// A <see cref="IAdvanceDesignWrapper"/> representation of a row from a table.
    /// </summary>
    public sealed class Row
    {
        /// <summary>
        /// Gets the columns.
        /// </summary>
        /// <value>
        /// The columns.
        /// </value>
        public IReadOnlyList<string> Columns { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Row"/> class.
        /// </summary>
        /// <param name="columns">The columns to initialize with.</param>
        public Row(IReadOnlyList<string> columns)
        {
            // The list is stored as given, so the row shares it with the caller.
            Columns = columns;
        }
    }
}
