/*
 * Per-axis translation constraints for X, Y and Z, each a type given as text and a stiffness of
 * the implementer's chosen type.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    public interface IExcelHasTranslationConstraints<TUnit>
    {
        string TranslationXType { get; set; }
        TUnit TranslationXStiffness { get; set; }
        string TranslationYType { get; set; }
        TUnit TranslationYStiffness { get; set; }
        string TranslationZType { get; set; }
        TUnit TranslationZStiffness { get; set; }
    }

    /// <summary>
    /// Builds on the single-parameter form, so implementers must also supply a resistance for each
    /// axis, typed separately from the stiffness.
    /// </summary>
    public interface IExcelHasTranslationConstraints<TStiffness, TResistance> : IExcelHasTranslationConstraints<TStiffness>
    {
        TResistance TranslationXResistance { get; set; }
        TResistance TranslationYResistance { get; set; }
        TResistance TranslationZResistance { get; set; }
    }
}
