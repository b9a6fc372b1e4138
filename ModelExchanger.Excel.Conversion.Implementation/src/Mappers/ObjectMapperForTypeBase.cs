/*
 * Base for a mapper between one analysis type and one Excel type: subclasses implement the two
 * directions, and the untyped Map chooses the direction from the argument's runtime type.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.Mappers
{
    using System;
    using AnalysisDataModel;
    using ModelExchanger.Excel.DataAccess.Models.Interfaces;

    public abstract class ObjectMapperForTypeBase<TAnalysisObject, TExcelObject> : IObjectMapperForType<TAnalysisObject, TExcelObject>
        where TAnalysisObject : IAnalysisObject
        where TExcelObject : IExcelModuleObject
    {
        public abstract TExcelObject MapToExcel(TAnalysisObject analysisObject);

        public abstract TAnalysisObject MapToAdm(TExcelObject excelObject);

        public Type AdmType => typeof(TAnalysisObject);

        public Type ExcelType => typeof(TExcelObject);

        /// <summary>
        /// The Excel type is tested first, so an object matching both types maps to the analysis
        /// model; null or any other type throws NotSupportedException.
        /// </summary>
        public object Map(object otherObject)
        {
            return otherObject switch
            {
                TExcelObject excelObject => this.MapToAdm(excelObject),
                TAnalysisObject analysisObject => (object)this.MapToExcel(analysisObject),
                _ => throw new NotSupportedException()
            };
        }
    }
}
