/*
 * Maps the STRUCTURE.NODE section onto AdvanceDesignNode, reading CoordinateX, CoordinateY and
 * CoordinateZ from positions 7, 8 and 9. All three share one converter to Length?, so each is read
 * as double? and converted from meters.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.Subtypes.StructuralCurveMember
{
    public sealed class AdvanceDesignNodeConfiguration :
        AdvanceDesignObjectCommonConfiguration<AdvanceDesignNode>
    {
        public AdvanceDesignNodeConfiguration()
        {
            this.HasSection("STRUCTURE.NODE");

            this.Property(obj => obj.CoordinateX)
                .HasPosition((int)Position.CoordinateX)
                .HasUnitConfiguration(CoordinateUnitConfiguration);
            this.Property(obj => obj.CoordinateY)
                .HasPosition((int)Position.CoordinateY)
                .HasUnitConfiguration(CoordinateUnitConfiguration);
            this.Property(obj => obj.CoordinateZ)
                .HasPosition((int)Position.CoordinateZ)
                .HasUnitConfiguration(CoordinateUnitConfiguration);
        }

        private void
            CoordinateUnitConfiguration(AdvanceDesignObjectUnitPropertyConfiguration<Length?> unitConfig)
        {
            // The value is unboxed as double, so 3 becomes a Length of 3 m; a null never reaches
            // this converter through SetPropertyValue.
            unitConfig.HasUnit(value => value != null ? (Length?)Length.FromMeters((double)value) : null);
        }

        private enum Position
        {
            CoordinateX = 7,
            CoordinateY = 8,
            CoordinateZ = 9
        }
    }
}
