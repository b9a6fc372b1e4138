/*
 * Maps the 3DGEOMETRY.3DPOLYGON section onto AdvanceDesign3DPolygon: Element comes from position
 * 1, and Coordinates from position 2 as an array converted to Length values.
 */
using System.Linq;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralSurfaceMember;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.Subtypes.StructuralSurfaceMember
{
    public sealed class AdvanceDesign3DPolygonConfiguration :
        AdvanceDesignObjectCommonConfiguration<AdvanceDesign3DPolygon>
    {
        public AdvanceDesign3DPolygonConfiguration()
        {
            this.HasSection("3DGEOMETRY.3DPOLYGON");

            this.Property(obj => obj.Element)
                .HasPosition((int)Position.Element);

            // HasArrayConfiguration must come before HasUnitConfiguration in this chain, so that
            // ReadAsType becomes double[] rather than double.
            this.Property(obj => obj.Coordinates)
                .HasPosition((int)Position.Coordinates)
                .HasArrayConfiguration(config =>
                {
                    config.HasPositionsAfterArray(0);
                })
                .HasUnitConfiguration(CoordinatesUnitConfiguration);
        }

        private void CoordinatesUnitConfiguration(AdvanceDesignObjectUnitPropertyConfiguration<Length[]> obj)
        {
            // The value is cast to double[] and each entry is converted, so [1.0, 2.5] becomes 1 m
            // and 2.5 m.
            obj.HasUnit(value => ((double[]) value).Select(val => Length.FromMeters(val)).ToArray());
        }

        private enum Position
        {
            Element = 1,
            Coordinates = 2
        }
    }
}
