using System;

namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    /// <summary>
    /// Workbook row that stands for one model object, named uniquely and carrying its id.
    /// </summary>
    public interface IExcelObject : IExcelModuleObject, IExcelHasUniqueName
    {
        Guid Id { get; set; }
    }
}
