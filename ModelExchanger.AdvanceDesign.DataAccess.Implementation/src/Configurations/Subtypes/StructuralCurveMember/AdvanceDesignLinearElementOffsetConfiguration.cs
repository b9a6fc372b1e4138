/*
 * Maps the STRUCTURE.LINEAR_ELEMENT.LINEAR_ELT_OFFSET section onto
 * AdvanceDesignLinearElementOffset: four offsets come from positions 1 to 4 and Calculation from
 * position 5. The offsets share one converter to non-nullable Length, so each is read as double.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.Subtypes.StructuralCurveMember
{
    public sealed class AdvanceDesignLinearElementOffsetConfiguration :
        AdvanceDesignObjectCommonConfiguration<AdvanceDesignLinearElementOffset>
    {
        public AdvanceDesignLinearElementOffsetConfiguration()
        {
            this.HasSection("STRUCTURE.LINEAR_ELEMENT.LINEAR_ELT_OFFSET");

            this.Property(obj => obj.OffsetY1)
                .HasPosition((int)Position.OffsetY1)
                .HasUnitConfiguration(OffsetUnitConfiguration);
            this.Property(obj => obj.OffsetY2)
               .HasPosition((int)Position.OffsetY2)
                .HasUnitConfiguration(OffsetUnitConfiguration);
            this.Property(obj => obj.OffsetZ1)
                .HasPosition((int)Position.OffsetZ1)
                .HasUnitConfiguration(OffsetUnitConfiguration);
            this.Property(obj => obj.OffsetZ2)
                .HasPosition((int)Position.OffsetZ2)
                .HasUnitConfiguration(OffsetUnitConfiguration);
            this.Property(obj => obj.Calculation)
                .HasPosition((int)Position.Calculation);
        }

        private void OffsetUnitConfiguration(AdvanceDesignObjectUnitPropertyConfiguration<Length> unitConfig)
        {
            // Example: 0.15 becomes 0.15 m. Through SetPropertyValue a null skips the converter,
            // so the Length.Zero branch applies only when CreateUnitFromValue is called directly.
            unitConfig.HasUnit(value => value == null ? Length.Zero : Length.FromMeters((double) value));
        }

        /// <summary>
        /// Positions run Y1, Y2, Z1, Z2, so they are not grouped by end point.
        /// </summary>
        private enum Position
        {
            OffsetY1 = 1,
            OffsetY2 = 2,
            OffsetZ1 = 3,
            OffsetZ2 = 4,
            Calculation = 5
        }
    }
}
