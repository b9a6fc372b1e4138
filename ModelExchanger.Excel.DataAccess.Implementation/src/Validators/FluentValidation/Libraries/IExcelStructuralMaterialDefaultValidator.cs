/*
 * Applies default values to an Excel structural material; nothing is returned, so any change lands
 * on the passed object.
 */
using ModelExchanger.Excel.DataAccess.Models.Libraries;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Libraries
{
    public interface IExcelStructuralMaterialDefaultValidator
    {
        void SetDefaults(ExcelStructuralMaterial excelMaterial);
    }
}
