/*
 * Provides shared helpers for section readers. They map a property's CLR type to one of the
 * supported read kinds and turn a cell's text from the wrapper into a string, double or int value.
 * Derived readers receive the object configurator and the section information service through the
 * constructor. ReaderMetaData bundles the wrapper, the target type and the section layout that are
 * passed around while reading.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers
{
    using GarveNor.Extensions;
    using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
    using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Information;
    using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces;
    using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers.Infrastructure;
    using System;
    using System.Linq;

    /// <summary>
    /// Base reader for use by implementers to <see cref="IAdvanceDesignSectionReader"/>.
    /// </summary>
    public abstract partial class AdvanceDesignBaseSectionReader
    {
        protected readonly IAdvanceDesignObjectConfigurator objectConfigurator;
        protected readonly IAdvanceDesignSectionInformationService sectionInformationService;

        protected AdvanceDesignBaseSectionReader(
            IAdvanceDesignObjectConfigurator objectConfigurator,
            IAdvanceDesignSectionInformationService sectionInformationService)
        {
            this.objectConfigurator = GarveNor.CodeContracts.Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
            this.sectionInformationService = GarveNor.CodeContracts.Guard.IsNotNull(sectionInformationService, nameof(sectionInformationService));
        }

        /// <summary>
        /// Determines the type to read using a AdvanceDesign IWorksheet Extension based on the C#-type.
        /// </summary>
        /// <param name="propertyType"></param>
        /// <returns></returns>
        /// <exception cref="NotSupportedException">Thrown if the c#-type isn't supported.</exception>
        protected AdvanceDesignReaderSupportedTypes DetermineType(Type propertyType)
        {
            // Arrays are judged by their element type, so int[] is read as Integer. Nullable types
            // have no element type and are matched directly below.
            propertyType = propertyType.HasElementType ? propertyType.GetElementType() : propertyType;

            if (propertyType == typeof(string))
            {
                return AdvanceDesignReaderSupportedTypes.String;
            }
            else if ((propertyType == typeof(double)) || (propertyType == typeof(double?)))
            {
                return AdvanceDesignReaderSupportedTypes.Double;
            }
            else if ((propertyType == typeof(int)) || (propertyType == typeof(int?)))
            {
                return AdvanceDesignReaderSupportedTypes.Integer;
            }
            // Any other type, such as bool or decimal, ends the read with this exception.
            throw new NotSupportedException("Type '" + propertyType.Name + "' is not a supported type in to be read from an AdvanceDesign file.");
        }

        /// <summary>
        /// Tries to read a cell value from the Wrapper as the given type.
        /// </summary>
        /// <param name="wrapper">The Wrapper to read from.</param>
        /// <param name="rowIndex">Index of the row in the Wrapper.</param>
        /// <param name="colIndex">Index of the column in the Wrapper.</param>
        /// <param name="result">The result of the read operation.</param>
        /// <param name="type">The type to Read</param>
        /// <returns>Boolean - <c>True</c> if Read operation worked. <c>False</c> otherwise.</returns>
        private bool TryReadCellValue(IAdvanceDesignWrapper wrapper, int rowIndex, int colIndex, out object result, AdvanceDesignReaderSupportedTypes type = AdvanceDesignReaderSupportedTypes.String)
        {
            // Strings are returned as raw cell text and always succeed. Numbers go through the
            // culture-invariant parsers of the extensions library.
            switch (type)
            {
                case AdvanceDesignReaderSupportedTypes.Double:
                    return TryReadCellValueAsType(wrapper, rowIndex, colIndex, value => value.ParseDoubleAsInvariant(), out result);
                case AdvanceDesignReaderSupportedTypes.Integer:
                    return TryReadCellValueAsType(wrapper, rowIndex, colIndex, value => value.ParseIntAsInvariant(), out result);
                default:
                    result = wrapper.GetValue(rowIndex, colIndex);
                    return true;
            }
        }

        private bool TryReadCellValueAsType<TValue>(IAdvanceDesignWrapper wrapper, int rowIndex, int colIndex, System.Func<string, TValue> conversion, out object result)
        {
            string cellValue = wrapper.GetValue(rowIndex, colIndex);
            // A blank or whitespace-only cell counts as a successful read with a null result, not
            // as a parse failure.
            if (string.IsNullOrWhiteSpace(cellValue))
            {
                result = null;
                return true;
            }

            return TryParseCellValueAsType(cellValue, conversion, out result);
        }

        private bool TryParseCellValueAsType<TValue>(string cellValue, System.Func<string, TValue> conversion, out object result)
        {
            // When the conversion yields null, the original text is returned as the result
            // together with false, so the caller can still report what the cell held.
            TValue value = conversion(cellValue);
            if (value != null)
            {
                result = value;
                return true;
            }

            result = cellValue;
            return false;
        }

        /// <summary>
        /// Bundles the values the reading steps share, so helpers need not take the wrapper, the
        /// target type and the section layout separately.
        /// </summary>
        protected sealed class ReaderMetaData
        {
            public ReaderMetaData(IAdvanceDesignWrapper wrapper, Type objectType, SectionInformation sectionInformation)
            {
                this.Wrapper = wrapper;
                this.ObjectType = objectType;
                this.SectionInformation = sectionInformation;
            }

            public IAdvanceDesignWrapper Wrapper { get; }
            public Type ObjectType { get; }
            public SectionInformation SectionInformation { get; }
        }
    }
}
