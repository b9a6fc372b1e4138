namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers.Infrastructure
{
    /// <summary>
    /// Determines the status in <see cref="AdvanceDesignSectionReader"/>.
    /// </summary>
    public sealed class RowStatus
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RowStatus"/> class.
        /// </summary>
        /// <param name="isValid">if set to <c>true</c> [is valid].</param>
        /// <param name="isEmpty">if set to <c>true</c> [is empty].</param>
        public RowStatus(bool isValid = true,
                         bool isEmpty = false)
        {
            IsValid = isValid;
            IsEmpty = isEmpty;
        }

        /// <summary>
        /// Gets a value indicating whether the data read from the supplied worksheet is valid.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the data is valid, otherwise <see langword="false" />.
        /// </value>
        public bool IsValid { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the data read from the supplied worksheet is empty.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the data is empty, otherwise <see langword="false" />.
        /// </value>
        public bool IsEmpty { get; private set; }

        /// <summary>
        /// Modifies this instance's values with the ones from <paramref name="otherStatus"/>.
        /// </summary>
        /// <param name="otherStatus">The <see cref="RowStatus" /> to use to modify this instance.</param>
        public void ModifyValues(RowStatus otherStatus)
        {
            // Validity combines with AND, so once any part is invalid the row stays invalid.
            IsValid = IsValid && otherStatus.IsValid;
            // Emptiness also combines with AND, so one non-empty part is enough to mark the whole
            // row as not empty.
            IsEmpty = IsEmpty && otherStatus.IsEmpty;
        }
    }
}
