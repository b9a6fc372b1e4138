using System;
using GarveNor.FluentConfiguration;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;

namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Worksheet of one Excel object type: its name, order, layout, direction and version range.
    /// </summary>
    public interface IExcelObjectConfiguration : IObjectConfiguration<IExcelObjectPropertyConfiguration>
    {
        string Worksheet { get; }

        int WorksheetOrder { get; }

        ExcelWorksheetType WorksheetType { get; }

        bool Export { get; }

        bool Import { get; }

        Version MinimumVersion { get; }

        Version MaximumVersion { get; }
    }
}
