/*
 * Reads the cells of one row into the properties of a module object, either one fixed column per
 * property or several columns gathered into one array. Both read paths parse each cell through
 * TryReadCellValue on metaData.Wrapper. Every failed cell goes to AddInvalidValueResult, which
 * appends an error-severity result and folds an invalid state into the shared RowStatus. A
 * successful read folds in a valid state whose second flag tells whether the read came out empty,
 * and only then sets the property.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers
{
    using GarveNor.FluentValidation;
    using GarveNor.Validation.Messages;
    using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Information;
    using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers.Infrastructure;
    using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Column reading of <see cref="AdvanceDesignBaseSectionReader"/>: reads cell values and sets them on the instance.
    /// </summary>
    public abstract partial class AdvanceDesignBaseSectionReader
    {
        /// <summary>
        /// Reads one cell into the property. A value that cannot be parsed adds an error and marks the row invalid.
        /// </summary>
        protected void ReadFixedColumn(IAdvanceDesignModuleObject instance,
                                       List<ValidationResult> validationResults,
                                       RowStatus rowStatus,
                                       int rowIndex,
                                       int colIndex,
                                       IPropertyInformation property,
                                       AdvanceDesignReaderSupportedTypes type,
                                       ReaderMetaData metaData)
        {
            // The out value is passed on even when parsing fails, so the error message can quote
            // whatever the failed read left in it.
            if (!TryReadCellValue(metaData.Wrapper, rowIndex, colIndex, out object value, type))
            {
                AddInvalidValueResult(instance, validationResults, rowStatus, rowIndex, colIndex, property, type, value);
                // Returning early leaves the property at whatever value it held before, so a bad
                // cell never overwrites it.
                return;
            }

            // A null cell still counts as a valid read; the second flag records it as empty, and
            // null is then set on the property.
            rowStatus.ModifyValues(new RowStatus(true, value == null));
            property.Configuration.SetPropertyValue(instance, value);
        }

        /// <summary>
        /// Reads the cells of all the property's columns, in column order, into one array of the read type's element type.
        /// </summary>
        protected void ReadMultipleColumns(IAdvanceDesignModuleObject instance,
                                           List<ValidationResult> validationResults,
                                           RowStatus rowStatus,
                                           int rowIndex,
                                           IPropertyInformation property,
                                           AdvanceDesignReaderSupportedTypes type,
                                           ReaderMetaData metaData)
        {
            // For an array property such as double[] the elements are double; for any other type
            // the property type itself is used.
            Type elementType = property.PropertyType.HasElementType ? property.PropertyType.GetElementType() : property.PropertyType;
            // The array has one slot per configured column, in column order, so slot i matches
            // Columns[i].
            Array values = Array.CreateInstance(elementType, property.Columns.Count);
            bool isValid = true;

            // Reading goes on after a failed cell, so each bad cell in the row gets its own error
            // result.
            for (int i = 0; i < property.Columns.Count; i++)
            {
                int colIndex = property.Columns[i].Position;
                if (!TryReadCellValue(metaData.Wrapper, rowIndex, colIndex, out object value, type))
                {
                    AddInvalidValueResult(instance, validationResults, rowStatus, rowIndex, colIndex, property, type, value);
                    isValid = false;
                }
                else if (value != null)
                {
                    // A cell read as null is skipped, leaving the array's default in that slot,
                    // e.g. 0 for double or null for a reference type.
                    values.SetValue(value, i);
                }
            }

            // A single failed cell drops the whole array: the property is not set and no valid
            // state is folded in.
            if (isValid)
            {
                // Empty is true only when the property has no columns; an array whose cells were
                // all null still counts as non-empty.
                rowStatus.ModifyValues(new RowStatus(true, values.Length == 0));
                property.Configuration.SetPropertyValue(instance, values);
            }
        }

        /// <summary>
        /// Records one cell that could not be parsed, with its row and column, the type it was read
        /// as and the raw value, under the code string "InvalidFormatError".
        /// </summary>
        private void AddInvalidValueResult(IAdvanceDesignModuleObject instance,
                                           List<ValidationResult> validationResults,
                                           RowStatus rowStatus,
                                           int rowIndex,
                                           int colIndex,
                                           IPropertyInformation property,
                                           AdvanceDesignReaderSupportedTypes type,
                                           object value)
        {
            string propertyName = property.Configuration.PropertyName;

            // Marks the row invalid and not empty; callers rely on this instead of a return value.
            rowStatus.ModifyValues(new RowStatus(false, false));
            // The placeholder values go under the keys "PropertyName" and "Value"; the text names
            // the row and column indices exactly as the caller passed them.
            validationResults.Add(new ValidationResult(instance,
                                                       new ValidationMessageBase(propertyName,
                                                                                 $"The value '{value}' of '{propertyName}' (row {rowIndex}, column {colIndex}) could not be read as {type}.",
                                                                                 nameof(MessageType.InvalidFormatError),
                                                                                 new Dictionary<string, object> { { "PropertyName", propertyName }, { "Value", value } }),
                                                       ValidationMessageSeverity.Error));
        }
    }
}
