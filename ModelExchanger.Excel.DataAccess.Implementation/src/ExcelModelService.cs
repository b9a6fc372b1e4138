/*
 * Combines two models by concatenating their objects and their validation errors, with model1's
 * entries first; the system of units comes from model1 only, so model2's is dropped.
 */
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.Excel.DataAccess.Models;

namespace ModelExchanger.Excel.DataAccess.Implementation
{
    public class ExcelModelService : IExcelModelService
    {
        public ExcelModel Merge(ExcelModel model1, ExcelModel model2)
        {
            model1.IsNotNull(nameof(model1));
            model2.IsNotNull(nameof(model2));

            return new ExcelModel(
                objects: model1.Objects.Concat(model2.Objects).ToArray(),
                validationErrors: model1.ValidationErrors.Concat(model2.ValidationErrors).ToArray(),
                systemOfUnits: model1.SystemOfUnits);
        }
    }
}
