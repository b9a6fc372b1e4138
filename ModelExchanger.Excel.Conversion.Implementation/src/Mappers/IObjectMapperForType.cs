using System;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers
{
    /// <summary>
    /// Interface defining the contract for mappers of an Analysis Data Model (ADM) <see cref="ModelExchanger.AnalysisDataModel.IAnalysisObject"/> <typeparamref name="TAnalysisObject"/> to Excel Interop <see cref="ModelExchanger.Excel.DataAccess.Models.Interfaces.IExcelModuleObject"/> <typeparamref name="TExcelObject"/> objects.
    /// </summary>
    public interface IObjectMapperForType<TAnalysisObject, TExcelObject>: IObjectMapperForType
        where TAnalysisObject : IAnalysisObject
        where TExcelObject : IExcelModuleObject
    {
        /// <summary>
        /// Maps an Analysis Data Model (ADM) <see cref="ModelExchanger.AnalysisDataModel.IAnalysisObject"/> <typeparamref name="TAnalysisObject"/> to its corresponding Excel Interop <see cref="ModelExchanger.Excel.DataAccess.Models.Interfaces.IExcelModuleObject"/> <typeparamref name="TExcelObject"/> object model.
        /// </summary>
        /// <param name="analysisObject">Analysis model module object to be mapped.</param>
        TExcelObject MapToExcel(TAnalysisObject analysisObject);

        /// <summary>
        /// Maps a <see cref="ModelExchanger.Excel.DataAccess.Models.Interfaces.IExcelModuleObject"/> <typeparamref name="TExcelObject"/> to its corresponding Analysis Data Model (ADM) <see cref="ModelExchanger.AnalysisDataModel.IAnalysisObject"/> <typeparamref name="TAnalysisObject"/> object model.
        /// </summary>
        /// <param name="excelObject">Excel Interop module object to be mapped.</param>
        TAnalysisObject MapToAdm(TExcelObject excelObject);
    }

    /// <summary>
    /// Non-generic view of a mapper, so that mappers can be chosen by type at run time without
    /// knowing the type arguments.
    /// </summary>
    public interface IObjectMapperForType
    {
        /// <summary>
        /// Analysis model type handled by this mapper.
        /// </summary>
        Type AdmType { get; }

        /// <summary>
        /// Spreadsheet type handled by this mapper.
        /// </summary>
        Type ExcelType { get; }

        /// <summary>
        /// Maps in either direction, depending on which of the two types the object has.
        /// </summary>
        object Map(object otherObject);
    }
}
