/*
 * Point reference with a coordinate definition, force action and origin, untyped PositionX and
 * DeltaX, a nullable repeat count, and referenced member and node names.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    public interface IExcelPointStructuralReference : IExcelHasCoordinateDefinition
    {
        string ForceAction { get; set; }
        string Origin { get; set; }
        object PositionX { get; set; }
        int? Repeat { get; set; }
        object DeltaX { get; set; }
        string ReferenceMember { get; set; }
        string ReferenceNode { get; set; }
    }
}
