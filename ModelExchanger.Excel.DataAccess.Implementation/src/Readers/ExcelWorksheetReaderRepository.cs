using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.Excel.DataAccess.Implementation.Readers
{
    /// <summary>
    /// Represents a repository for excel worksheet readers.
    /// </summary>
    public class ExcelWorksheetReaderRepository : IExcelWorksheetReaderRepository
    {
        #region Fields

        private readonly IEnumerable<IExcelWorksheetReader> readers;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="readers">The readers.</param>
        public ExcelWorksheetReaderRepository(IEnumerable<IExcelWorksheetReader> readers)
        {
            this.readers = Guard.IsNotNull(readers, nameof(readers));
        }

        #endregion Constructors

        #region Implementation of IRepository

        /// <summary>
        /// Gets the reader for the specified worksheet type.
        /// </summary>
        /// <param name="type">The worksheet type to get the reader for.</param>
        /// <returns>A <see cref="IExcelWorksheetReader"/>.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when
        /// <paramref name="type"/> is not a supported worksheet type.</exception>
        public IExcelWorksheetReader Get(ExcelWorksheetType type)
        {
            // Each worksheet type maps to exactly one concrete reader class. Single throws when
            // the injected readers contain none or several of that class.
            switch (type)
            {
                case ExcelWorksheetType.Worksheet:
                    return readers.Single(reader => reader is ExcelWorksheetReader);
                case ExcelWorksheetType.InformationWorksheet:
                    return readers.Single(reader => reader is ExcelInformationWorksheetReader);
                case ExcelWorksheetType.MultipleTablesWorksheet:
                    return readers.Single(reader => reader is ExcelWorksheetMultipleTablesReader);
                default:
                    // Worksheet types that are not mapped above, including undefined enum values,
                    // are rejected here.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        #endregion Implementation of IRepository
    }
}
