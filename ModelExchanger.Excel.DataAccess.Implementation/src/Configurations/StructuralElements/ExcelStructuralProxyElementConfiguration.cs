/*
 * Maps proxy elements to spreadsheet columns in the order material, color, layer (positions 2 to
 * 4). Material is declared as a dependency because its column holds references to structural
 * materials.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    using Models;
    using Models.Attributes;
    using Models.Libraries;
    using Models.StructuralElements;

    public sealed class ExcelStructuralProxyElementConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralProxyElement>
    {
        private enum Order
        {
            Material = 2,
            Color = 3,
            Layer = 4
        }

        public ExcelStructuralProxyElementConfiguration()
        {
            DependsOn(typeof(ExcelStructuralMaterial));

            // Several materials can be listed in one cell, separated by ';'.
            Property(instance => instance.Material)
                .HasOrder((int)Order.Material)
                .HasReferenceTo(typeof(ExcelStructuralMaterial), multipleReferencesSeparator: ';');

            Property(instance => instance.Color)
                .HasOrder((int)Order.Color);

            Property(instance => instance.Layer)
                .HasOrder((int)Order.Layer);
        }
    }
}
