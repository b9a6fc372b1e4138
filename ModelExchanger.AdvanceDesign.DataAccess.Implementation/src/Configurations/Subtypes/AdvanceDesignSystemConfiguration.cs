/*
 * Maps the SYSTEMS_LIST section onto AdvanceDesignSystem, reading only SystemName from position 1
 * with its declared property type, since no unit or array settings apply.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.Subtypes
{
    public sealed class AdvanceDesignSystemConfiguration :
        AdvanceDesignObjectCommonConfiguration<AdvanceDesignSystem>
    {
        public AdvanceDesignSystemConfiguration()
        {
            this.HasSection("SYSTEMS_LIST");

            this.Property(obj => obj.SystemName)
                .HasPosition((int)Position.SystemName);
        }

        private enum Position
        {
            SystemName = 1
        }
    }
}
