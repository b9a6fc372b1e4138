using GarveNor.FluentConfiguration;

namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Gives the worksheet configuration of each Excel object type.
    /// </summary>
    public interface IExcelObjectConfigurator : IObjectConfigurator<IExcelObjectConfiguration>
    {
    }
}
