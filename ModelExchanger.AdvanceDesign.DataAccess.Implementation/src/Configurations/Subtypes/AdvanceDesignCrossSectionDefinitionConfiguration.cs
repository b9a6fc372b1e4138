/*
 * Maps the 3DGEOMETRY.2DSHAPE section onto AdvanceDesignCrossSectionDefinition: Type is read from
 * position 1 and Parameters from position 2 as an array. Each enum member, cast to int, supplies
 * one position.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.Subtypes
{
    public sealed class AdvanceDesignCrossSectionDefinitionConfiguration :
        AdvanceDesignObjectCommonConfiguration<AdvanceDesignCrossSectionDefinition>
    {
        public AdvanceDesignCrossSectionDefinitionConfiguration()
        {
            this.HasSection("3DGEOMETRY.2DSHAPE");

            this.Property(obj => obj.Type)
                .HasPosition((int)Positon.Type);

            this.Property(obj => obj.Parameters)
                .HasPosition((int)Positon.Parameters)
                .HasArrayConfiguration(config =>
                {
                    // With 0 here, no field is declared after the array; Parameters keeps its
                    // declared type as ReadAsType because no unit configuration is set.
                    config.HasPositionsAfterArray(0);
                });
        }

        private enum Positon
        {
            Type = 1,
            Parameters = 2
        }
    }
}
