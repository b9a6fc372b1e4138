/*
 * Keeps objects whose names are unique within their exact runtime type and passes name clashes to
 * ValidateDuplicates. Validate groups objects by runtime type; types that do not implement
 * IExcelObject pass through unchecked, and the input model's errors are carried into the result
 * along with the same system of units.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.FluentValidation;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.Model
{
    public sealed partial class ExcelModelUniqueNamesValidator : IExcelModelValidator
    {
        public ExcelModel Validate(ExcelModel model)
        {
            var validObjects = new List<IExcelModuleObject>();
            var errors = new List<ValidationResult>(model.ValidationErrors);

            var types = model.Objects.Select(obj => obj.GetType()).Distinct();

            foreach (var type in types)
            {
                // Only objects of exactly this runtime type are grouped here, so each object is
                // handled under one type even when a base type and a derived type both occur.
                var objectsOfType = model.Objects.Where(obj => obj.GetType() == type).ToArray();

                if (typeof(IExcelObject).IsAssignableFrom(type))
                {
                    // The cast cannot yield null because the type implements IExcelObject.
                    ValidateType(objectsOfType.Select(obj => obj as IExcelObject).ToArray()!, validObjects, errors);
                }
                else
                {
                    validObjects.AddRange(objectsOfType);
                }
            }

            return new ExcelModel(validObjects, errors, model.SystemOfUnits);
        }

        private void ValidateType(IExcelObject[] objectsOfType, List<IExcelModuleObject> validObjects,
            List<ValidationResult> errors)
        {
            // Grouping is by Name, so a name that occurs once keeps its object, while every group
            // with two or more members, such as two objects both named 'B1', goes to
            // ValidateDuplicates together with the shared lists.
            var groups =
                from obj in objectsOfType
                group obj by obj.Name;

            var groupsValidNames = groups.ToArray();

            var validObjectsFromGroup =
                from @group in groupsValidNames
                where @group.Count() == 1
                select @group.First();

            validObjects.AddRange(validObjectsFromGroup);

            var groupsInvalidNames = groupsValidNames.Where(group => group.Count() > 1).ToList();
            ValidateDuplicates(groupsInvalidNames, validObjects, errors);
        }
    }
}
