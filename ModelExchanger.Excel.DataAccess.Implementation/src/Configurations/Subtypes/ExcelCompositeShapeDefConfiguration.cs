/*
 * Maps composite shape definitions to worksheet columns: Name at position 1, then polygon contours
 * and material names. Both of those are marked variable and headed with the '{index}' placeholder.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Subtypes
{
    #region - Using Directives -

    using Models.Attributes;
    using Models.Libraries;
    using Models.Subtypes.CrossSectionShape;

    #endregion

    /// <summary>
    /// Represents a base configuration of SAF object in the workbook.
    /// </summary>
    /// <seealso cref="ExcelObjectConfiguration{ExcelCompositeShapeDef}" />
    public sealed class ExcelCompositeShapeDefConfiguration : ExcelObjectConfiguration<ExcelCompositeShapeDef>
    {
        #region - Ctors -

        public ExcelCompositeShapeDefConfiguration()
        {
            // Materials references the material type declared here; the cross section type is also
            // listed as a dependency.
            this.DependsOn(typeof(ExcelStructuralMaterial), typeof(ExcelStructuralCrossSection));

            this.Property(x => x.Name)
                .HasOrder((int)Order.Name);

            this.Property(x => x.PolygonContours)
                .HasOrder((int)Order.PolygonContours)
                .HasHeader("Polygon contour {index}")
                .IsVariable(true);

            // Several material references may be given, with ';' as the separator; IsVariable gets
            // a second true flag here that PolygonContours does not pass.
            this.Property(x => x.Materials)
                .HasOrder((int) Order.Materials)
                .HasHeader("Material name {index}")
                .HasReferenceTo(typeof(ExcelStructuralMaterial), ReferencesMode.Multiple, ';')
                .IsVariable(true, true);
        }

        #endregion

        #region - Helpers -

        private enum Order
        {
            Name = 1,
            PolygonContours,
            Materials
        }

        #endregion
    }
}
