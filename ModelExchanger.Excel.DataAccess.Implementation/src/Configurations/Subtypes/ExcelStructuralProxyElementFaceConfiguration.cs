/*
 * Configures the worksheet named 'StructuralProxyElementFaces', mapping each face to three columns
 * in positions 1 to 3: its owning proxy element reference, its index and its definition.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Subtypes
{
    #region - Using Directives -

    using Models.StructuralElements;
    using Models.Subtypes;

    #endregion

    /// <summary>
    /// Represents a configuration of 2D structural proxy element face object in the workbook.
    /// </summary>
    /// <seealso cref="ExcelObjectConfiguration{ExcelStructuralProxyElementFace}" />
    public sealed class ExcelStructuralProxyElementFaceConfiguration : ExcelObjectConfiguration<ExcelStructuralProxyElementFace>
    {
        #region - Ctors -

        public ExcelStructuralProxyElementFaceConfiguration()
        {
            this.HasWorksheetName("StructuralProxyElementFaces");
            // Declares both the proxy element and the vertex types as dependencies, though only
            // the element is referenced by a column here.
            this.DependsOn(typeof(ExcelStructuralProxyElement), typeof(ExcelStructuralProxyElementVertex));

            this.Property(x => x.StructuralProxyElement)
                .HasOrder((int) Order.StructuralProxyElement)
                .HasReferenceTo(typeof(ExcelStructuralProxyElement));

            // Format '0' shows the index as a whole number with no decimals.
            this.Property(x => x.Index)
                .HasOrder((int) Order.Index)
                .HasFormat("0");

            this.Property(x => x.Definition)
                .HasOrder((int) Order.Definition);
        }

        #endregion

        #region - Helpers -

        private enum Order
        {
            StructuralProxyElement = 1,
            Index,
            Definition
        }

        #endregion
    }
}
