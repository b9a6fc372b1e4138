/*
 * Maps the STRUCTURE.LINEAR_ELEMENT section onto AdvanceDesignLinearElement. The positions are
 * sparse (4, 6 to 9, 13 and 19), so the fields in between are not mapped. Only Rotation has a unit
 * configuration; the other properties are read as their declared types.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.Subtypes.StructuralCurveMember
{
    public sealed class AdvanceDesignLinearElementConfiguration :
        AdvanceDesignObjectCommonConfiguration<AdvanceDesignLinearElement>
    {
        public AdvanceDesignLinearElementConfiguration()
        {
            this.HasSection("STRUCTURE.LINEAR_ELEMENT");

            this.Property(obj => obj.Node)
                .HasPosition((int)Position.Node);
            this.Property(obj => obj.Rotation)
                .HasPosition((int)Position.Rotation)
                .HasUnitConfiguration(RotationUnitConfiguration);
            this.Property(obj => obj.Material)
                .HasPosition((int)Position.Material);
            this.Property(obj => obj.CrossSectionStart)
                .HasPosition((int)Position.CrossSectionStart);
            this.Property(obj => obj.CrossSectionEnd)
                .HasPosition((int)Position.CrossSectionEnd);
            this.Property(obj => obj.CustomName)
                .HasPosition((int)Position.CustomName);
            this.Property(obj => obj.MasterSystem)
                .HasPosition((int)Position.MasterSystem);
        }

        private void RotationUnitConfiguration(AdvanceDesignObjectUnitPropertyConfiguration<Angle> unitConfig)
        {
            // Angle is non-nullable, so Rotation is read as double; 90 becomes an Angle of 90
            // degrees. A null value skips this converter in SetPropertyValue.
            unitConfig.HasUnit(value => Angle.FromDegrees((double)value));
        }

        /// <summary>
        /// Each value is the field position passed to HasPosition.
        /// </summary>
        private enum Position
        {
            Node = 4,
            Rotation = 6,
            Material = 7,
            CrossSectionStart = 8,
            CrossSectionEnd = 9,
            CustomName = 13,
            MasterSystem = 19
        }
    }
}
