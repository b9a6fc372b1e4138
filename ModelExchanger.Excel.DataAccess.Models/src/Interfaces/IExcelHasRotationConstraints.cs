/*
 * Per-axis rotation constraints for X, Y and Z, each a type given as text and a stiffness of the
 * implementer's chosen type.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    public interface IExcelHasRotationConstraints<TUnit>
    {
        string RotationXType { get; set; }
        TUnit RotationXStiffness { get; set; }
        string RotationYType { get; set; }
        TUnit RotationYStiffness { get; set; }
        string RotationZType { get; set; }
        TUnit RotationZStiffness { get; set; }
    }

    /// <summary>
    /// Extends the single-parameter form, so implementers also supply a resistance per axis, whose
    /// type can differ from the stiffness type.
    /// </summary>
    public interface IExcelHasRotationConstraints<TStiffness, TResistance> : IExcelHasRotationConstraints<TStiffness>
    {
        TResistance RotationXResistance { get; set; }
        TResistance RotationYResistance { get; set; }
        TResistance RotationZResistance { get; set; }
    }
}
