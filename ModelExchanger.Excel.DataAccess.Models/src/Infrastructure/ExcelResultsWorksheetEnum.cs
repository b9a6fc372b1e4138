/*
 * Numbers the results worksheets from one, in a fixed order.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Infrastructure {
    public enum ExcelResultsWorksheetEnum {
        Icdm_NodeDisplacement = 1,
        Idf1_InternalForces1D = 2,
        Deformations1D = 3,
    }
}
