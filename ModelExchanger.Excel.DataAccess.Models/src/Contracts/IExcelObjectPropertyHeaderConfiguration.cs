using System;

namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Column header of a property from one version on.
    /// </summary>
    public interface IExcelObjectPropertyHeaderConfiguration
    {
        string Header { get; }

        string HeaderWithoutPlaceholders { get; }

        bool WithPlaceholder { get; }

        Version Version { get; }
    }
}
