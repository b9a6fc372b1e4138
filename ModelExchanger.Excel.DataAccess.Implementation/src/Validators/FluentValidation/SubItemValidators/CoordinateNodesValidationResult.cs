namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// Coordinates nodes validator result
    /// </summary>
    public sealed class CoordinateNodesValidationResult : ValidationData
    {
        #region Constructors


        /// <summary>
        /// Validation success
        /// </summary>
        public CoordinateNodesValidationResult() : base(true, null)
        {
        }

        /// <summary>
        /// Validation failure
        /// </summary>
        /// <param name="code">validation error code</param>
        /// <param name="fieldName">field name error</param>
        public CoordinateNodesValidationResult(CoordinateNodesValidationErrorCode code, string fieldName = null) : base(false, null)
        {
            // A failure result always passes null to the base, so WrongValue and Reason stay null;
            // the error text is built from Code and FieldName by the property validator instead.
            Code = code;
            // FieldName is set only for NotAllDoubles, naming the coordinate array that failed;
            // for NotEqualLengths it stays null.
            FieldName = fieldName;
        }

        #endregion

        /// <summary>
        /// Gets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public CoordinateNodesValidationErrorCode Code { get; }

        /// <summary>
        /// Gets the name of the field.
        /// </summary>
        /// <value>
        /// The name of the field.
        /// </value>
        public string FieldName { get; }
    }
}
