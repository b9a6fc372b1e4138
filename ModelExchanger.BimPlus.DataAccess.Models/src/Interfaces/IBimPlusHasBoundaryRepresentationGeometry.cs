/*
 * Marks a type that carries a settable boundary representation geometry object.
 */
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;

namespace ModelExchanger.BimPlus.DataAccess.Models.Interfaces
{
    public interface IBimPlusHasBoundaryRepresentationGeometry
    {
        BimPlusBoundaryRepresentationGeometry Geometry { get; set; }
    }
}
