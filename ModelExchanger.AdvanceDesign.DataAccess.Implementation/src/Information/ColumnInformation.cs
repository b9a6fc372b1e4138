namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Information
{
    /// <summary>
    /// The <see cref="IColumnInformation"/> implementation.
    /// </summary>
    /// <seealso cref="IColumnInformation" />
    public sealed class ColumnInformation : IColumnInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnInformation"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="canBeRead">if set to <c>true</c> [can be read].</param>
        public ColumnInformation(int position,
                                 bool canBeRead = true)
        {
            // Defaults to readable; the information service always passes true.
            Position = position;
            CanBeRead = canBeRead;
        }

        /// <summary>
        /// Gets or sets the position of the column in a row.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        public int Position { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the column can be read.
        /// </summary>
        /// <value>
        /// <c>true</c> if the column can be read; otherwise, <c>false</c>.
        /// </value>
        public bool CanBeRead { get; set; }
    }
}
