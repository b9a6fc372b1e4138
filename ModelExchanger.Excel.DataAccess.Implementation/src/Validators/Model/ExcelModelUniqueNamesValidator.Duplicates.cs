using System.Collections.Generic;
using System.Linq;
using GarveNor.FluentValidation;
using GarveNor.Validation.Messages;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.Model
{
    public sealed partial class ExcelModelUniqueNamesValidator
    {
        /// <summary>
        /// Of the objects sharing a name, the first read (lowest row) is kept so references to the
        /// name still resolve; every other one is left out with an error naming the row it clashes
        /// with.
        /// </summary>
        private void ValidateDuplicates(IReadOnlyList<IGrouping<string, IExcelObject>> groupsInvalidNames,
            List<IExcelModuleObject> validObjects, List<ValidationResult> errors)
        {
            foreach (var group in groupsInvalidNames)
            {
                var objects = group.OrderBy(obj => obj.RowNumber).ToArray();
                validObjects.Add(objects[0]);

                foreach (var duplicate in objects.Skip(1))
                {
                    errors.Add(new ValidationResult(duplicate,
                        new ValidationMessageBase(nameof(IExcelObject.Name),
                            $"The name '{group.Key}' is already used by row {objects[0].RowNumber}; names must be unique within a sheet.",
                            MessageType.UniqueValue.ToString(),
                            new Dictionary<string, object> { ["PropertyName"] = nameof(IExcelObject.Name), ["PropertyValue"] = group.Key }),
                        ValidationMessageSeverity.Error));
                }
            }
        }
    }
}
