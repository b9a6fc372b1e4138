using ModelExchanger.AnalysisDataModel;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers
{
    /// <summary>
    /// ADM-Excel Conversion mapper interface representing mapping a subclass from an <typeparamref name="TAnalysisObject"/> (child of <see cref="ModelExchanger.AnalysisDataModel.IAnalysisObject"/>) to an <typeparamref name="TExcelObject"/> (implementing <see cref="IExcelObject"/>).
    /// </summary>
    public interface ISubClassObjectMapperForType<TAnalysisObject, TExcelObject>
        where TAnalysisObject : IAnalysisObject
        where TExcelObject : IExcelObject
    {
        /// <summary>
        /// Mapping an <typeparamref name="TAnalysisObject"/> to a <typeparamref name="TExcelObject"/>
        /// </summary>
        TExcelObject MapToExcel(TAnalysisObject analysisObject);


        /// <summary>
        /// Mapping a <typeparamref name="TExcelObject"/> to a <typeparamref name="TAnalysisObject"/>
        /// </summary>
        TAnalysisObject MapToAdm(TExcelObject excelObject);
    }
}
