/*
 * Validates an edge text field and returns its validation data.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    public interface IEdgeShapesValidatorService
    {
        ValidationData IsValid(string edgeField);
    }
}
