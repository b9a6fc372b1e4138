/*
 * Reads a section as a single object of the configured type. Each property in the section's first
 * instance description is read from the position of its first column. The object is named after
 * the section path. Validation errors from the section information service and from the reading
 * steps go into one list, which is returned with the model.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers
{
    using GarveNor.FluentValidation;
    using GarveNor.Validation;
    using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
    using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Information;
    using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces;
    using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers.Infrastructure;
    using ModelExchanger.AdvanceDesign.DataAccess.Models;
    using System;
    using System.Collections.Generic;
    using static GarveNor.CodeContracts.Guard;

    /// <summary>
    /// <see cref="IAdvanceDesignSectionReader"/> implementation for information sections.
    /// </summary>
    public sealed class AdvanceDesignInformationSectionReader : AdvanceDesignBaseSectionReader,IAdvanceDesignSectionReader
    {
        public AdvanceDesignInformationSectionReader(
            IAdvanceDesignObjectConfigurator objectConfigurator,
            IAdvanceDesignSectionInformationService sectionInformationService)
            : base(objectConfigurator, sectionInformationService)
        { }

        /// <inheritdoc/>
        public AdvanceDesignModel Read(IAdvanceDesignWrapper wrapper, Type objectType)
        {
            wrapper.IsNotNull(nameof(wrapper));
            objectType.IsNotNull(nameof(objectType));

            IAdvanceDesignObjectConfiguration config = this.objectConfigurator.GetConfiguration(objectType);

            List<ValidationResult> validationErrors = new List<ValidationResult>();

            Information.SectionInformation sectionInfo = sectionInformationService.GetSectionInformationForImport(wrapper, objectType, validationErrors);

            ReaderMetaData metaData = new ReaderMetaData(wrapper, objectType, sectionInfo);

            var objects = Read(config, validationErrors, metaData);

            return new AdvanceDesignModel(new[] { objects }, validationErrors);
        }

        private Models.Interfaces.IAdvanceDesignModuleObject Read(
            IAdvanceDesignObjectConfiguration config,
            List<ValidationResult> validationErrors,
            ReaderMetaData metaData)
        {
            // The configured type needs a public parameterless constructor and must implement the
            // module object interface, or Activator or the cast throws.
            Models.Interfaces.IAdvanceDesignModuleObject instance = (Models.Interfaces.IAdvanceDesignModuleObject) Activator.CreateInstance(config.ConfiguredType);

            this.SetInstanceDefaultValues(instance, metaData);

            RowStatus rowStatus = new RowStatus(true, false);

            // Only the first instance description is used, so an empty Instances list throws here.
            foreach (Information.IPropertyInformation property in metaData.SectionInformation.Instances[0].Properties)
            {
                AdvanceDesignReaderSupportedTypes readType = DetermineType(property.PropertyType);

                this.ReadFixedColumn(instance, validationErrors, rowStatus, property.Columns[0].Position, 1, property, readType, metaData);

            }

            return instance;
        }

        private void SetInstanceDefaultValues(Models.Interfaces.IAdvanceDesignModuleObject instance, ReaderMetaData metaData)
        {
            // Sets the row number to 0 and uses the full dotted section path, such as "A.X", as
            // both the name and the grouping.
            instance.RowNumber = 0;
            instance.ObjectName = metaData.Wrapper.CurrentSection;
            instance.ObjectGrouping = metaData.Wrapper.CurrentSection;
        }
    }
}
