/*
 * Marks a row that carries its coordinate definition as text.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    public interface IExcelHasCoordinateDefinition
    {
        string CoordinateDefinition { get; set; }
    }
}
