/*
 * Configures proxy element vertices on the 'StructuralProxyElementVertices' worksheet, typed as a
 * multiple-tables worksheet. It has five columns: the owning element reference, the index and the
 * X, Y, Z coordinates. The coordinates carry '{unit}' headers, a length unit routine and
 * three-decimal formatting, and depend on the proxy element type being declared.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Subtypes
{
    #region - Using Directives -

    using Models.Infrastructure;
    using Models.StructuralElements;
    using Models.Subtypes;

    #endregion

    /// <summary>
    /// Represents a configuration of 2D structural proxy element vertex object in the workbook.
    /// </summary>
    /// <seealso cref="ExcelObjectConfiguration{ExcelStructuralProxyElementVertex}" />
    public sealed class ExcelStructuralProxyElementVertexConfiguration : ExcelObjectConfiguration<ExcelStructuralProxyElementVertex>
    {
        #region - Ctors -

        public ExcelStructuralProxyElementVertexConfiguration()
        {
            this.HasWorksheetName("StructuralProxyElementVertices");
            // Sets the worksheet type explicitly, which the face configuration does not do.
            this.HasWorksheetType(ExcelWorksheetType.MultipleTablesWorksheet);

            this.DependsOn(typeof(ExcelStructuralProxyElement));

            this.Property(instance => instance.StructuralProxyElement)
                .HasOrder((int)Order.StructuralProxyElement)
                .HasReferenceTo(typeof(ExcelStructuralProxyElement));

            // Format '0' renders the index without decimals.
            this.Property(instance => instance.Index)
                .HasOrder((int)Order.Index)
                .HasFormat("0");

            // Each coordinate chain calls HasUnitConfiguration before HasFormat, the reverse of
            // the order in the rigid cross configuration. X, Y and Z share the same settings apart
            // from header and position, which runs 3 to 5.
            this.Property(instance => instance.X)
                .HasOrder((int)Order.X)
                .HasHeader("X {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");

            this.Property(instance => instance.Y)
                .HasOrder((int)Order.Y)
                .HasHeader("Y {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");

            this.Property(instance => instance.Z)
                .HasOrder((int)Order.Z)
                .HasHeader("Z {unit}")
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");
        }

        #endregion

        #region - Helpers -

        private enum Order
        {
            StructuralProxyElement = 1,
            Index,
            X,
            Y,
            Z
        }

        #endregion
    }
}
