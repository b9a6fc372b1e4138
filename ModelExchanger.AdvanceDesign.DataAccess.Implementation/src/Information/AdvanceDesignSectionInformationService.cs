/*
 * Builds, for one section held by an IAdvanceDesignWrapper, a SectionInformation that tells a
 * reader which columns feed which configured property of each instance. The configuration for the
 * requested object type sets the layout. An AdvanceDesignSection yields one InstanceInformation
 * per wrapper row, indexed by column. An InformationSection yields a single instance whose indexes
 * are row numbers. Each instance gets the importable properties, then the columns matched to them
 * by position, and any property left without columns is dropped and reported as a warning in the
 * caller's validation list.
 */
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations;
using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers.Infrastructure;
using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Validators.Messages;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Information
{
    /// <summary>
    /// A service that is responsible in getting <see cref="SectionInformation"/> objects.
    /// </summary>
    /// <seealso cref="IAdvanceDesignSectionInformationService"/>
    public sealed class AdvanceDesignSectionInformationService : IAdvanceDesignSectionInformationService
    {
        /// <summary>
        /// Supplies the object configuration looked up by type; it is the only state the service
        /// keeps, so one instance can serve any number of calls.
        /// </summary>
        private readonly IAdvanceDesignObjectConfigurator objectConfigurator;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvanceDesignSectionInformationService" /> class.
        /// </summary>
        /// <param name="objectConfigurator">The configurator.</param>
        public AdvanceDesignSectionInformationService(IAdvanceDesignObjectConfigurator objectConfigurator)
        {
            this.objectConfigurator = Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
        }

        /// <summary>
        /// Gets the section information for import.
        /// </summary>
        /// <param name="wrapper">The <see cref="IAdvanceDesignWrapper"/> that contains the section.</param>
        /// <param name="objectType">The object type that the section data will be imported as.</param>
        /// <param name="validationResults">The validation results.</param>
        /// <returns>
        /// A <see cref="SectionInformation" /> that can be used to import section data.
        /// </returns>
        public SectionInformation GetSectionInformationForImport(IAdvanceDesignWrapper wrapper,
                                                                 Type objectType,
                                                                 List<ValidationResult> validationResults)
        {
            // All three arguments are checked before anything is built; the validation list is
            // written to later by the verification step, so it must exist.
            Guard.IsNotNull(wrapper, nameof(wrapper));
            Guard.IsNotNull(objectType, nameof(objectType));
            Guard.IsNotNull(validationResults, nameof(validationResults));

            // The configuration supplies the section type, the properties and their positions that
            // every later step reads.
            IAdvanceDesignObjectConfiguration config = objectConfigurator.GetConfiguration(objectType);

            // Wrapper, results list and configuration are bundled so the private helpers share
            // them without long parameter lists.
            return CreateSectionInformation(new InformationServiceMetaData(wrapper,
                                                                           validationResults,
                                                                           config));
        }

        private SectionInformation CreateSectionInformation(InformationServiceMetaData metaData)
        {
            SectionInformation info = new SectionInformation();

            AddInstancesForImport(info,
                                  metaData);

            return info;
        }

        private void AddInstancesForImport(SectionInformation info,
                                           InformationServiceMetaData metaData)

        {
            // The section type decides what an index means: a column within a row for
            // AdvanceDesignSection, a row of the section for InformationSection.
            AdvanceDesignSectionType sectionType = metaData.Configuration.SectionType;

            if (sectionType == AdvanceDesignSectionType.AdvanceDesignSection)
            {
                // One instance per row, bounded by that row's last column index; a row with 6
                // columns gives maxIndex 5, so rows of different lengths are matched separately.
                for (int i = 0; i < metaData.Wrapper.Rows; i++)
                {
                    AddInstanceForImport(info,
                                         metaData.Wrapper.GetColumnsInRow(i) - 1,
                                         metaData);
                }
            }
            else if (sectionType == AdvanceDesignSectionType.InformationSection)
            {
                // A single instance spans the whole section, its indexes running over rows 0 to
                // Rows - 1; with 4 rows maxIndex is 3.
                AddInstanceForImport(info,
                                     metaData.Wrapper.Rows - 1,
                                     metaData);
            }
            else
            {
                // Any other section type value stops the build with an exception instead of
                // returning partial information.
                throw new ArgumentOutOfRangeException(nameof(sectionType),
                                                      sectionType,
                                                      "Invalid AdvanceDesignSectionType.");
            }
        }

        private void AddInstanceForImport(SectionInformation info,
                                          int maxIndex,
                                          InformationServiceMetaData metaData)
        {
            InstanceInformation instanceInformation = new InstanceInformation();

            // The instance is added before it is filled, so it keeps its place in row order even
            // if verification later removes all its properties.
            info.Instances.Add(instanceInformation);

            // Properties must be present before columns are matched, because the matching searches
            // this list.
            AddPropertiesForImport(instanceInformation,
                                   metaData);

            AddColumnsForImport(instanceInformation,
                                maxIndex,
                                metaData);

            // Runs last, once every index has had its chance to give columns to a property.
            VerifyInstanceInformation(instanceInformation,
                                      metaData);
        }

        private void AddPropertiesForImport(InstanceInformation info,
                                            InformationServiceMetaData metaData)
        {
            // Only properties configured for import are considered; the others never receive
            // columns and raise no warning.
            foreach (var property in metaData.Configuration.Properties.Where(prop => prop.Import))
            {
                info.Properties.Add(new PropertyInformation(property));
            }
        }

        private void AddColumnsForImport(InstanceInformation info,
                                         int maxIndex,
                                         InformationServiceMetaData metaData)
        {
            // Walks every index from 0 to maxIndex inclusive; when maxIndex is -1, as for a row
            // with no columns, nothing is matched and verification then removes every property.
            for (int i = 0; i <= maxIndex; i++)
            {
                IPropertyInformation property = GetPropertyInformationFromIndex(info, i, maxIndex);

                // An index with no matching property is skipped. In an InformationSection, a row
                // holding a single column is treated as empty and gives no column, even when a
                // property matches it.
                if (property != null && !IsEmptyInformationSectionRow(metaData, i))
                {
                    AddColumnsToProperty(property,
                                         i,
                                         maxIndex);
                }
            }
        }

        /// <summary>
        /// The end-relative position is maxIndex - index, and among several matches the first in
        /// list order wins. Example: with maxIndex 9, index 7 first looks for PositionFromEnd 2,
        /// and only if none exists for Position 7.
        /// </summary>
        private IPropertyInformation GetPropertyInformationFromIndex(InstanceInformation info,
                                                                    int index,
                                                                    int maxIndex)
        {
            // First, search "positioned from end" properties
            IPropertyInformation property = info.Properties.FirstOrDefault(prop => prop.IsPositionFromEndMatch(maxIndex - index));

            // if there are none, find "positioned" properties
            if (property == null)
            {
                property = info.Properties.FirstOrDefault(prop => prop.IsPositionMatch(index));
            }

            return property;
        }

        private void AddColumnsToProperty(IPropertyInformation property,
                                          int index,
                                          int maxIndex)
        {
            // An array property takes a run of columns starting at the index where it was matched;
            // any other property takes just that index.
            if (property.Configuration.IsArray)
            {
                // The run stops PositionsAfterArray indexes before the end, both ends inclusive.
                // Example: maxIndex 9, array matched at 3, PositionsAfterArray 2 gives columns 3
                // to 7. If the end falls below the start, no column is added and verification
                // drops the property.
                AddColumnsForArrayImport(property,
                                         index,
                                         maxIndex - property.Configuration.ArrayConfiguration.PositionsAfterArray);
            }
            else
            {
                property.Columns.Add(new ColumnInformation(index,
                                                           true));
            }
        }

        private bool IsEmptyInformationSectionRow(InformationServiceMetaData metaData,
                                                  int row)
        {
            // Only InformationSection rows can count as empty; for any other section type this
            // returns false, so no index is skipped.
            return metaData.Configuration.SectionType == AdvanceDesignSectionType.InformationSection
                       && metaData.Wrapper.GetColumnsInRow(row) == 1;
        }

        private void AddColumnsForArrayImport(IPropertyInformation property,
                                              int startIndex,
                                              int maxIndex)
        {
            for (int i = startIndex; i <= maxIndex; i++)
            {
                property.Columns.Add(new ColumnInformation(i,
                                                           true));
            }
        }

        /// <summary>
        /// Turns properties that received no column into warnings, so a missing column does not
        /// fail the import but leaves that property unread.
        /// </summary>
        private void VerifyInstanceInformation(InstanceInformation info,
                                               InformationServiceMetaData metaData)
        {
            // Filter out "not positioned properties"
            foreach (IPropertyInformation property in info.Properties.Where(property => property.Columns.Count == 0).ToArray())
            {
                // The query is copied into an array first, because removing from Properties while
                // enumerating a query over it would throw.
                info.Properties.Remove(property);

                // The warning names the wrapper's current section and the property's configured
                // name.
                metaData.ValidationResults.Add(new ValidationResult(new AdvanceDesignSectionIdentifier(metaData.Wrapper.CurrentSection),
                                                                    new MissingPropertyMessage(property.Configuration.PropertyName),
                                                                    ValidationMessageSeverity.Warning));
            }
        }

        /// <summary>
        /// Per-call bundle of the arguments given to GetSectionInformationForImport; read-only once
        /// constructed.
        /// </summary>
        private sealed class InformationServiceMetaData
        {
            public InformationServiceMetaData(IAdvanceDesignWrapper wrapper,
                                              List<ValidationResult> validationResults,
                                              IAdvanceDesignObjectConfiguration configuration)
            {
                Wrapper = wrapper;
                ValidationResults = validationResults;
                Configuration = configuration;
            }

            public IAdvanceDesignWrapper Wrapper { get; }

            public List<ValidationResult> ValidationResults { get; }

            public IAdvanceDesignObjectConfiguration Configuration { get; }
        }
    }
}
