/*
 * A sealed configurator that passes the given list of object configurations straight to the shared
 * ObjectConfigurator base and adds no behaviour of its own.
 */
using System.Collections.Generic;

using GarveNor.FluentConfiguration;
using ModelExchanger.Excel.DataAccess.Contracts;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations
{
    public sealed class ExcelObjectConfigurator : ObjectConfigurator<IExcelObjectConfiguration>, IExcelObjectConfigurator
    {
        public ExcelObjectConfigurator(IReadOnlyList<IExcelObjectConfiguration> configurations)
            : base(configurations)
        {
        }
    }
}
