/*
 * Outcome codes for coordinate node checks; None means no problem was found.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    public enum CoordinateNodesValidationErrorCode
    {
        None = 0,
        NotEqualLengths = 1,
        NotAllDoubles = 2
    }
}
