namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Whether an export stops at a model with validation errors or writes it anyway.
    /// </summary>
    public enum ExcelModelValidity
    {
        MustBeValidModel,
        AllowInvalidModel
    }
}
