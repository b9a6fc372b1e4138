/*
 * Turns the rows of an AdvanceDesignSection held by an IAdvanceDesignWrapper into module objects
 * of a requested type. Read first asks the section information service which columns feed which
 * property of each row. It then creates one object per row, stamps it with its row number, section
 * and a line name, and lets each property read its columns. Rows whose status ends invalid or
 * empty are left out. Validation results from the information service and from reading share one
 * list, returned with the objects in an AdvanceDesignModel.
 */
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Information;
using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers.Infrastructure;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;
using System;
using System.Collections.Generic;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers
{
    /// <summary>
    /// Implements reading data from wrapper for <see cref="AdvanceDesignSectionType"/>.Objects.
    /// </summary>
    /// <seealso cref="IAdvanceDesignSectionReader" />
    public sealed class AdvanceDesignSectionReader : AdvanceDesignBaseSectionReader, IAdvanceDesignSectionReader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvanceDesignSectionReader"/> class.
        /// </summary>
        /// <param name="objectConfigurator">The object configurator.</param>
        /// <param name="sectionInformationService">The <see cref="IAdvanceDesignSectionInformationService"/> to use.</param>
        public AdvanceDesignSectionReader(IAdvanceDesignObjectConfigurator objectConfigurator,
                                          IAdvanceDesignSectionInformationService sectionInformationService)
            : base(objectConfigurator, sectionInformationService)
        {
        }

        /// <summary>
        /// Reads the data from the provided <see cref="IAdvanceDesignWrapper"/> and returns it.
        /// </summary>
        /// <param name="wrapper">The <see cref="IAdvanceDesignWrapper"/> that is to be used for reading.</param>
        /// <param name="objectType">The type of the <see cref="AdvanceDesignModuleObject"/> that will be read.</param>
        /// <returns>
        /// The data in <paramref name="wrapper"/> converted into <see cref="AdvanceDesignModuleObject"/>.
        /// </returns>
        public AdvanceDesignModel Read(IAdvanceDesignWrapper wrapper,
                                       Type objectType)
        {
            // Both arguments are checked before any reading starts.
            Guard.IsNotNull(wrapper, nameof(wrapper));
            Guard.IsNotNull(objectType, nameof(objectType));

            // One list collects the information service's missing-property warnings first, then
            // whatever the row reads add, so the model returns them together.
            List<ValidationResult> validationResults = new List<ValidationResult>();

            // Must run before ReadRows, which picks its instance information by row index.
            SectionInformation info = sectionInformationService.GetSectionInformationForImport(wrapper,
                                                                                               objectType,
                                                                                               validationResults);
            // Groups the wrapper, the target type and the column layout so the helpers share them.
            ReaderMetaData metaData = new ReaderMetaData(wrapper,
                                                         objectType,
                                                         info);

            return new AdvanceDesignModel(ReadRows(metaData,
                                                   validationResults),
                                          validationResults);
        }

        #region Helpers

        private IReadOnlyList<IAdvanceDesignModuleObject> ReadRows(ReaderMetaData metaData,
                                                                   List<ValidationResult> validationResults)
        {
            List<IAdvanceDesignModuleObject> readRows = new List<IAdvanceDesignModuleObject>();

            // Takes the instance with the same index as the wrapper row, which relies on the
            // information holding one instance per row in row order, as the service builds for
            // AdvanceDesignSection sections.
            for (int i = 0; i < metaData.Wrapper.Rows; i++)
            {
                IAdvanceDesignModuleObject objectRead = ReadRow(i,
                                                                validationResults,
                                                                metaData,
                                                                metaData.SectionInformation.Instances[i]);

                // A null means the row was invalid or empty; it is dropped, so the list can be
                // shorter than Rows and an object's list position need not equal its row number.
                if (objectRead != null)
                {
                    readRows.Add(objectRead);
                }
            }

            return readRows;
        }

        private IAdvanceDesignModuleObject ReadRow(int rowIndex,
                                                   List<ValidationResult> validationResults,
                                                   ReaderMetaData metaData,
                                                   InstanceInformation instanceInfo)
        {
            // Activator.CreateInstance needs objectType to have a public parameterless
            // constructor, and the cast needs it to implement IAdvanceDesignModuleObject;
            // otherwise an exception ends the whole read.
            IAdvanceDesignModuleObject instance = (IAdvanceDesignModuleObject)Activator.CreateInstance(metaData.ObjectType);

            SetInstanceDefaultValues(instance, rowIndex, metaData);

            // Starts valid and not empty; it is passed to every property read, and its final state
            // decides whether the row is kept.
            RowStatus rowStatus = new RowStatus();

            ReadProperties(instance,
                           rowStatus,
                           rowIndex,
                           validationResults,
                           metaData,
                           instanceInfo);

            // The object is kept only if the status is still valid and not empty after every
            // property has been read.
            if (rowStatus.IsValid && !rowStatus.IsEmpty)
            {
                return instance;
            }

            return null;
        }

        private void SetInstanceDefaultValues(IAdvanceDesignModuleObject instance,
                                              int rowIndex,
                                              ReaderMetaData metaData)
        {
            // RowNumber keeps the zero-based wrapper index, not the object's position in the
            // returned list.
            instance.RowNumber = rowIndex;
            instance.ObjectGrouping = metaData.Wrapper.CurrentSection;
            // The name uses the same zero-based index, so the first row is named "Line #0".
            instance.ObjectName = $"Line #{rowIndex}";
        }

        private void ReadProperties(IAdvanceDesignModuleObject instance,
                                    RowStatus rowStatus,
                                    int rowIndex,
                                    List<ValidationResult> validationResults,
                                    ReaderMetaData metaData,
                                    InstanceInformation instanceInfo)
        {
            // Properties come from the instance information, so only importable properties that
            // were given at least one column are read.
            foreach (IPropertyInformation property in instanceInfo.Properties)
            {
                // The reader type is chosen from the property's ReadAsType.
                AdvanceDesignReaderSupportedTypes readerType = DetermineType(property.PropertyType);

                // An array property reads every column listed for it; any other property reads
                // only its first listed column, which verification guarantees exists.
                if (property.Configuration.IsArray)
                {
                    ReadMultipleColumns(instance,
                                        validationResults,
                                        rowStatus,
                                        rowIndex,
                                        property,
                                        readerType,
                                        metaData);
                }
                else
                {
                    ReadFixedColumn(instance,
                                    validationResults,
                                    rowStatus,
                                    rowIndex,
                                    property.Columns[0].Position,
                                    property,
                                    readerType,
                                    metaData);
                }
            }
        }

        #endregion
    }
}
