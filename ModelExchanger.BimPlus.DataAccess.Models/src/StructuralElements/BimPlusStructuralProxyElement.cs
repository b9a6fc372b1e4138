/*
 * Proxy element carrying a material name, a layer, a colour as both string and number, and
 * boundary-representation geometry.
 */
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    public sealed class BimPlusStructuralProxyElement : BimPlusObjectAbstract, IBimPlusHasBoundaryRepresentationGeometry
    {
        public string MaterialName { get; set; }
        public string Layer { get; set; }
        public string ColorString { get; set; }
        /// <summary>
        /// Nullable, so an element can lack a numeric colour.
        /// </summary>
        public uint? Color { get; set; }
        public BimPlusBoundaryRepresentationGeometry Geometry { get; set; }
    }
}
