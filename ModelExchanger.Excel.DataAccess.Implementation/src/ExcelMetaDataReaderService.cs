/*
 * Reads the system of units and the compatibility version from the model-information worksheet of
 * a workbook. Both public reads look up the configuration for ExcelModelInformation, make its
 * worksheet the wrapper's current worksheet, find the row whose first column holds the configured
 * header, and read the value from column 2 of that row. DetermineRowIndex first tries the
 * configured order as the row number, then scans every row. When the worksheet or row cannot be
 * found, the units fall back to default(SystemOfUnits) and the version falls back to the last
 * supported version. The wrapper's current worksheet stays switched afterwards.
 */
using System;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using ModelExchanger.Tools.Excel;

namespace ModelExchanger.Excel.DataAccess.Implementation
{
    public sealed class ExcelMetaDataReaderService : IExcelMetaDataReaderService
    {
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Both the units property and the version property are looked up in this one type's
        /// configuration.
        /// </summary>
        private readonly Type typeContainingUnitInformation = typeof(ExcelModelInformation);
        private readonly string propertyNameContainingUnitInformation = nameof(ExcelModelInformation.SystemOfUnits);
        private readonly string propertyNameContainingVersionInformation = nameof(ExcelModelInformation.Version);

        public ExcelMetaDataReaderService(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper.IsNotNull(nameof(enumMapper));
        }


        public SystemOfUnits ReadSystemOfUnits(IExcelWrapper wrapper,
            IExcelObjectConfigurator objectConfigurator)
        {
            wrapper.IsNotNull(nameof(wrapper));
            objectConfigurator.IsNotNull(nameof(objectConfigurator));

            var configuration = objectConfigurator.GetConfiguration(typeContainingUnitInformation);

            // If the worksheet cannot be selected, nothing is read and the default is returned.
            if (wrapper.SetCurrentWorksheet(configuration.Worksheet))
            {
                // First throws if the configuration lists no property with this name.
                var property = configuration.Properties
                    .First(prop => prop.PropertyName == propertyNameContainingUnitInformation);

                var rowIndex = DetermineRowIndex(property, wrapper);
                if (rowIndex > -1)
                {
                    var units = wrapper.GetStringValue(rowIndex, 2);
                    // Mapping to a nullable enum lets an unmapped string come back as null, which
                    // becomes default(SystemOfUnits), the same result as a missing row.
                    return enumMapper.StringToEnum<SystemOfUnits?>(units).GetValueOrDefault();
                }
            }

            return default(SystemOfUnits);
        }

        public Version ReadCompatibilityVersion(IExcelWrapper wrapper,
            IExcelObjectConfigurator objectConfigurator)
        {
            wrapper.IsNotNull(nameof(wrapper));
            objectConfigurator.IsNotNull(nameof(objectConfigurator));

            var configuration = objectConfigurator.GetConfiguration(typeContainingUnitInformation);

            if (wrapper.SetCurrentWorksheet(configuration.Worksheet))
            {
                var property = configuration.Properties
                    .First(prop => prop.PropertyName == propertyNameContainingVersionInformation);

                var rowIndex = DetermineRowIndex(property, wrapper);
                if (rowIndex > -1)
                {
                    var versionString = wrapper.GetStringValue(rowIndex, 2);
                    // A version string that cannot be parsed falls back to the newest supported
                    // version instead of failing.
                    var version = versionString.ParseAsVersion() ?? ExcelConstants.SupportedSafVersions.Last();

                    return version;
                }
            }

            return ExcelConstants.SupportedSafVersions.Last();
        }

        private int DetermineRowIndex(IExcelObjectPropertyConfiguration propertyConfiguration,
            IExcelWrapper wrapper)
        {
            // Fast path: Order is used as a row number. For example, with Order 3 and the header
            // in row 3, column 1, no scan is needed.
            var first = wrapper.GetStringValue(propertyConfiguration.Order, 1);
            if (string.Equals(first, propertyConfiguration.GetHeader(),
                StringComparison.InvariantCultureIgnoreCase))
            {
                return propertyConfiguration.Order;
            }

            // Otherwise every row up to the sheet's last row is scanned, and the first
            // case-insensitive header match wins; -1 means no row matched.
            var dimension = wrapper.GetDimensionOfCurrentWorksheet();

            for (var row = 1; row <= dimension.EndRow; row++)
            {
                var value = wrapper.GetStringValue(row, 1);
                if (string.Equals(value, propertyConfiguration.GetHeader(),
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    return row;
                }
            }

            return -1;
        }
    }
}
