using System;
using System.Collections.Generic;
using GarveNor.FluentConfiguration;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Attributes;

namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Column of one property: its headers per version, order, layout, references, and the unit
    /// and version conversions between the cell value and the property value.
    /// </summary>
    public interface IExcelObjectPropertyConfiguration : IObjectPropertyConfiguration
    {
        int Order { get; }

        bool Import { get; }

        bool Export { get; }

        Type ReadAsType { get; }

        string Format { get; }

        bool IsVariableColumn { get; }

        bool IsVariableMasterColumn { get; }

        Type RefersTo { get; }

        ReferencesMode ReferenceMode { get; }

        char ReferencesSeparator { get; }

        Version MinimumVersion { get; }

        Version MaximumVersion { get; }

        void IsVersionedFrom(Version minimumVersion);

        void IsVersionedTo(Version maximumVersion);

        string GetHeader();

        string GetHeader(SystemOfUnits unit);

        string GetHeader(SystemOfUnits unit, Version compatibilityVersion);

        IExcelObjectPropertyHeaderConfiguration GetHeaderConfiguration(Version compatibilityVersion);

        IReadOnlyList<IExcelObjectPropertyHeaderConfiguration> GetHeaderConfigurations();

        /// <summary>
        /// The value to write to the cell: converted from the source to the target version, then
        /// to the unit system.
        /// </summary>
        object GetPropertyValue(object instance, SystemOfUnits unit, Version sourceVersion, Version targetVersion);

        /// <summary>
        /// Sets a value read from the cell: converted from the source to the target version, then
        /// from the unit system.
        /// </summary>
        void SetPropertyValue(object instance, object value, SystemOfUnits unit, Version sourceVersion, Version targetVersion);
    }
}
