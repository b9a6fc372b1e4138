/*
 * Checks that reference properties of imported objects name objects that exist, after a wrapped
 * model validator has run. Validate indexes the surviving objects by runtime type and name, and
 * ValidateType then checks each type's reference properties down through ValidateProperty and
 * ValidateReference. An object with a broken reference gets one ValidationResult and is removed
 * from the shared index, and the objects left there form the returned model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.FluentConfiguration;
using GarveNor.FluentValidation;
using GarveNor.Validation.Messages;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.Model
{
    public sealed class ExcelModelReferencesValidator : IExcelModelValidator
    {
        private readonly IExcelModelValidator modelValidator;
        /// <summary>
        /// Gives each type's reference properties and worksheet name.
        /// </summary>
        private readonly IExcelObjectConfigurator objectConfigurator;

        public ExcelModelReferencesValidator(IExcelModelValidator modelValidator,
            IExcelObjectConfigurator objectConfigurator)
        {
            this.modelValidator = Guard.IsNotNull(modelValidator, "modelValidator");
            this.objectConfigurator = Guard.IsNotNull(objectConfigurator, "objectConfigurator");
        }

        public ExcelModel Validate(ExcelModel model)
        {
            // Only objects that pass the wrapped validator are indexed, and its errors carry into
            // the result.
            model = modelValidator.Validate(model);

            var validationResults = new List<ValidationResult>(model.ValidationErrors);

            // Nothing is queued later, so each distinct runtime type is visited once, in order of
            // first appearance.
            var types = new Queue<Type>(model.Objects
                .Select(obj => obj.GetType())
                .Distinct());

            // Names must be unique within each exact runtime type, since ToDictionary throws on a
            // duplicate key; Name is used, or ObjectName when Name is null or absent.
            var dictionaryByTypeAndName = model.Objects
                .GroupBy(obj => obj.GetType())
                .ToDictionary(group => group.Key,
                    group => group.ToDictionary(obj => (obj as IExcelObject)?.Name ?? obj.ObjectName, obj => obj));

            // Removals are seen by types checked later, so a reference to an object dropped under
            // an earlier type fails, while one checked before its target is dropped passes.
            while (types.Count > 0)
            {
                var type = types.Dequeue();
                validationResults.AddRange(ValidateType(type, model, dictionaryByTypeAndName));
            }

            var validObjects =
                from entry in dictionaryByTypeAndName
                from dictionary in entry.Value
                select dictionary.Value;

            return new ExcelModel(validObjects.ToArray(), validationResults, model.SystemOfUnits);
        }

        private IReadOnlyList<ValidationResult> ValidateType(Type type, ExcelModel model,
            Dictionary<Type, Dictionary<string, IExcelModuleObject>> dictionaryByTypeAndName)
        {
            // IsInstanceOfType also matches subclasses of the type.
            var subset = model.Objects.Where(type.IsInstanceOfType).ToArray();

            var config = objectConfigurator.GetConfiguration(type);
            // A type without reference properties yields no messages and keeps all its objects.
            var properties = config.Properties.Where(property => property.RefersTo != null).ToArray();

            if (properties.Any())
            {
                return ValidateObjectsOfType(config, subset, dictionaryByTypeAndName, properties);
            }

            IReadOnlyList<ValidationResult> empty = new List<ValidationResult>();
            return empty;
        }

        private IReadOnlyList<ValidationResult> ValidateObjectsOfType(IExcelObjectConfiguration config,
            IEnumerable<IExcelModuleObject> subset,
            Dictionary<Type, Dictionary<string, IExcelModuleObject>> objects,
            IEnumerable<IExcelObjectPropertyConfiguration> properties)
        {
            var validationResults = new List<ValidationResult>();
            // Messages from all reference properties are gathered so each failing object gets a
            // single result.
            foreach (var obj in subset)
            {
                var validationMessages = new List<IValidationMessage>();
                foreach (var property in properties)
                {
                    ValidateProperty(property, obj, objects, validationMessages);
                }

                if (validationMessages.Any())
                {
                    var objectName = (obj as IExcelObject)?.Name ?? obj.ObjectName;
                    validationResults.Add(new ValidationResult((IObjectIdentifier)obj,
                        validationMessages));
                    // The key is built as in the index, so the object is hidden from later checks
                    // and left out of the returned model.
                    objects[config.ConfiguredType].Remove(objectName);
                }
            }

            return validationResults;
        }

        private void ValidateProperty(IExcelObjectPropertyConfiguration property, IExcelModuleObject obj,
            Dictionary<Type, Dictionary<string, IExcelModuleObject>> objects,
            List<IValidationMessage> validationResults)
        {
            bool isArray = property.PropertyType.IsArray;
            var propertyValue = property.GetPropertyValue(obj);
            // A null value, or a non-array value that prints as blank, means no reference and no
            // error.
            if (propertyValue == null ||
                (!isArray && string.IsNullOrWhiteSpace(propertyValue.ToString()))) return;

            if (property.ReferenceMode == ReferencesMode.ReferencesOne)
            {
                ValidateReference(property, propertyValue, propertyValue.ToString(), isArray, objects, validationResults);
            }
            else
            {
                ValidateMultipleReference(isArray, propertyValue, property, objects, validationResults);
            }
        }

        private void ValidateMultipleReference(bool isArray, object propertyValue,
            IExcelObjectPropertyConfiguration property,
            Dictionary<Type, Dictionary<string, IExcelModuleObject>> objects,
            List<IValidationMessage> validationResults)
        {
            string[] parts;
            if (!isArray)
            {
                // With separator ';' the text 'A; B ;C' is checked as A, B and C.
                parts = propertyValue.ToString()!.Split(property.ReferencesSeparator)
                    .Select(part => part.Trim()).ToArray();
            }
            else
            {
                parts = (string[])propertyValue;
            }

            for (int i = 0; i < parts.Length; i++)
            {
                var part = parts[i];
                if (string.IsNullOrWhiteSpace(part)) continue;
                // An array element may hold several names: for ['X', 'Y;Z'] both Y and Z are
                // checked at index 1 with 'Y;Z' as the element text.
                if (part.Contains(property.ReferencesSeparator))
                {
                    var valueParts = part.Split(property.ReferencesSeparator).Select(valuePart => valuePart.Trim());
                    foreach (var valuePart in valueParts)
                    {
                        ValidateReference(property, propertyValue, valuePart, true, objects, validationResults, i,
                            part);
                    }
                }
                else
                {
                    ValidateReference(property, propertyValue, part, isArray, objects, validationResults, i,
                        part);
                }
            }
        }

        private void ValidateReference(IExcelObjectPropertyConfiguration property, object propertyValue,
            string? referenceName, bool isArray,
            Dictionary<Type, Dictionary<string, IExcelModuleObject>> objects,
            List<IValidationMessage> validationResults, int? index = default, string? name = null)
        {
            // A reference fails when its target type has no objects left or none with that exact
            // name.
            if (!objects.ContainsKey(property.RefersTo) || !objects[property.RefersTo].ContainsKey(referenceName!))
            {
                if (isArray)
                {
                    // {index} gets the one-based position, so element 0 under header 'Ref {index}'
                    // reads 'Ref 1'; a null index formats as empty text.
                    var propertyName = property.GetHeader()?.Replace("{index}", (index + 1).ToString());
                    validationResults.Add(new ReferenceErrorMessage(propertyName!, name,
                        GetTargetTypeWorksheet(property.RefersTo)!,
                        referenceName!));
                }
                else
                {
                    // Outside arrays the message carries the whole value plus the part, if any.
                    validationResults.Add(new ReferenceErrorMessage(property.GetHeader()!, propertyValue,
                        GetTargetTypeWorksheet(property.RefersTo)!,
                        name));
                }
            }
        }

        private string? GetTargetTypeWorksheet(Type targetType)
        {
            // Lets the message name the referenced type's worksheet.
            return objectConfigurator.GetConfiguration(targetType).Worksheet;
        }
    }
}
