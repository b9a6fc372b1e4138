/*
 * Maps the STRUCTURE.PLANAR_ELEMENT section onto AdvanceDesignPlanarElement, reading eight
 * properties from sparse positions between 6 and 17. Thickness and Offset go through separate but
 * identical meter converters to non-nullable Length, so both are read as double; the rest keep
 * their declared property types.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralSurfaceMember;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.Subtypes.StructuralSurfaceMember
{
    public sealed class AdvanceDesignPlanarElementConfiguration :
        AdvanceDesignObjectCommonConfiguration<AdvanceDesignPlanarElement>
    {
        public AdvanceDesignPlanarElementConfiguration()
        {
            this.HasSection("STRUCTURE.PLANAR_ELEMENT");

            this.Property(obj => obj.Thickness)
                .HasPosition((int)Position.Thickness)
                .HasUnitConfiguration(ThicknessUnitConfiguration);
            this.Property(obj => obj.Material)
                .HasPosition((int)Position.Material);
            this.Property(obj => obj.SlopeX)
                .HasPosition((int)Position.SlopeX);
            this.Property(obj => obj.SlopeY)
               .HasPosition((int)Position.SlopeY);
            this.Property(obj => obj.CustomName)
                .HasPosition((int)Position.CustomName);
            this.Property(obj => obj.Offset)
                .HasPosition((int)Position.Offset)
                .HasUnitConfiguration(OffsetUnitConfiguration);
            this.Property(obj => obj.Calculation)
                .HasPosition((int)Position.Calculation);
            this.Property(obj => obj.MasterSystem)
                .HasPosition((int)Position.MasterSystem);
        }

        private void OffsetUnitConfiguration(AdvanceDesignObjectUnitPropertyConfiguration<Length> obj)
        {
            // The value is unboxed as double, so 0.2 becomes 0.2 m. A null value skips this
            // converter in SetPropertyValue.
            obj.HasUnit(value => Length.FromMeters((double)value));
        }

        private void ThicknessUnitConfiguration(AdvanceDesignObjectUnitPropertyConfiguration<Length> obj)
        {
            // Identical to OffsetUnitConfiguration; changing one does not affect the other.
            obj.HasUnit(value => Length.FromMeters((double)value));
        }

        /// <summary>
        /// Positions 8 to 10 and 16 are not mapped.
        /// </summary>
        private enum Position
        {
            Thickness = 6,
            Material = 7,
            SlopeX = 11,
            SlopeY = 12,
            CustomName = 13,
            Offset = 14,
            Calculation = 15,
            MasterSystem = 17
        }
    }
}
