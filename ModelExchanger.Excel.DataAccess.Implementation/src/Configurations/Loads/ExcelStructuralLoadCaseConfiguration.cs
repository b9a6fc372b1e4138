/*
 * Describes the layout of a load case: description, action type, a reference to its load group,
 * load type and duration. These take positions 2 through 6 in declaration order.
 */
using ModelExchanger.Excel.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    public sealed class ExcelStructuralLoadCaseConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralLoadCase>
    {
        enum Order
        {
            Description = 2,
            ActionType,
            LoadGroup,
            LoadType,
            Duration
        }
        public ExcelStructuralLoadCaseConfiguration()
        {
            // LoadGroup refers to ExcelStructuralLoadGroup, so that type is declared as a
            // dependency. The curve load configurations above list this load case type among their
            // own dependencies.
            DependsOn(typeof(ExcelStructuralLoadGroup));

            Property(x => x.Description)
                .HasOrder((int)Order.Description);

            Property(x => x.ActionType)
                .HasOrder((int)Order.ActionType);

            Property(x => x.LoadGroup)
                .HasOrder((int)Order.LoadGroup)
                .HasReferenceTo(typeof(ExcelStructuralLoadGroup));

            Property(x => x.LoadType)
                .HasOrder((int)Order.LoadType);

            Property(x => x.Duration)
                .HasOrder((int)Order.Duration);
        }
    }
}
