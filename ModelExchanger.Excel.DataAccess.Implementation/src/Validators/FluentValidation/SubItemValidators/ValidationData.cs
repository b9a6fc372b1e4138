namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// Validation data (result)
    /// </summary>
    public class ValidationData
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="isValid">if set to <c>true</c> [is valid].</param>
        /// <param name="wrongValue">The wrong value.</param>
        public ValidationData(bool isValid, string wrongValue) : this(isValid, wrongValue, wrongValue)
        {
        }

        /// <summary>
        /// Validation data (result)
        /// </summary>
        /// <param name="isValid">if set to <c>true</c> [is valid].</param>
        /// <param name="wrongValue">The wrong value.</param>
        /// <param name="reason">The reason.</param>
        public ValidationData(bool isValid, string wrongValue, string reason)
        {
            IsValid = isValid;
            WrongValue = wrongValue;
            Reason = reason;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        public bool IsValid { get; }

        /// <summary>
        /// Gets the wrong value.
        /// </summary>
        public string WrongValue { get; }

        /// <summary>
        /// Gets the reason.
        /// </summary>
        /// <value>
        /// The reason.
        /// </value>
        public string Reason { get; }

        #endregion
    }
}
