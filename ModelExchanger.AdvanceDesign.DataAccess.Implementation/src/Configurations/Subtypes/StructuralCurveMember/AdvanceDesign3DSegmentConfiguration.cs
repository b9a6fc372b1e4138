/*
 * Maps the 3DGEOMETRY.3DSEGMENT section onto AdvanceDesign3DSegment: Element comes from position 1
 * and the X, Y and Z of both end points from positions 2 to 7. All six coordinates share
 * ConfigureUnit, which makes each one a unit property read as double? because its type is Length?.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.Subtypes.StructuralCurveMember
{
    public sealed class AdvanceDesign3DSegmentConfiguration :
        AdvanceDesignObjectCommonConfiguration<AdvanceDesign3DSegment>
    {
        public AdvanceDesign3DSegmentConfiguration()
        {
            this.HasSection("3DGEOMETRY.3DSEGMENT");

            this.Property(obj => obj.Element)
                .HasPosition((int) Position.Element);
            this.Property(obj => obj.PositionX1)
                .HasPosition((int)Position.PositionX1)
                .HasUnitConfiguration(ConfigureUnit);
            this.Property(obj => obj.PositionY1)
                .HasPosition((int)Position.PositionY1)
                .HasUnitConfiguration(ConfigureUnit);
            this.Property(obj => obj.PositionZ1)
                .HasPosition((int)Position.PositionZ1)
                .HasUnitConfiguration(ConfigureUnit);
            this.Property(obj => obj.PositionX2)
                .HasPosition((int)Position.PositionX2)
                .HasUnitConfiguration(ConfigureUnit);
            this.Property(obj => obj.PositionY2)
                .HasPosition((int)Position.PositionY2)
                .HasUnitConfiguration(ConfigureUnit);
            this.Property(obj => obj.PositionZ2)
                .HasPosition((int)Position.PositionZ2)
                .HasUnitConfiguration(ConfigureUnit);
        }

        private void ConfigureUnit(AdvanceDesignObjectUnitPropertyConfiguration<Length?> unitConfig)
        {
            // The value is unboxed as double, so it must hold a double; 2.5 becomes a Length of
            // 2.5 m. SetPropertyValue passes null straight through, so the null branch applies
            // only to direct CreateUnitFromValue calls.
            unitConfig.HasUnit(value => value != null ? (Length?)Length.FromMeters((double)value) : null);
        }

        private enum Position
        {
            Element = 1,
            PositionX1 = 2,
            PositionY1 = 3,
            PositionZ1 = 4,
            PositionX2 = 5,
            PositionY2 = 6,
            PositionZ2 = 7
        }
    }
}
