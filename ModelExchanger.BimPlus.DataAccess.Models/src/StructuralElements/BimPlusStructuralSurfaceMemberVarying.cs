/*
 * Surface member variant that adds two optional extra thickness values and three points, each
 * point held both as a reference and by name.
 */
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.Base;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    public sealed class BimPlusStructuralSurfaceMemberVarying : BimPlusStructuralSurfaceMemberAbstract
    {
        /// <summary>
        /// Nullable, so a missing value stays null rather than 0.
        /// </summary>
        public double? Thickness2 { get; set; }
        public double? Thickness3 { get; set; }
        public BimPlusStructuralPointConnection Point1 { get; set; }
        public string Point1Name { get; set; }
        public BimPlusStructuralPointConnection Point2 { get; set; }
        public string Point2Name { get; set; }
        public BimPlusStructuralPointConnection Point3 { get; set; }
        public string Point3Name { get; set; }
    }
}
