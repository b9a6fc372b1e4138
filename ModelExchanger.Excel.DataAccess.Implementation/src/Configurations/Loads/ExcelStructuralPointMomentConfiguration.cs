/*
 * Maps point moments with the shared point-load layout. The base constructor has already placed
 * Value, so this one only gives it torque units in kilonewton meters or kilopound-force feet.
 */
using ModelExchanger.Excel.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    /// <summary>
    /// Represents excel configuration of <see cref="ExcelStructuralPointMoment"/> class.
    /// </summary>
    public sealed class ExcelStructuralPointMomentConfiguration : ExcelStructuralPointLoadBaseConfiguration<ExcelStructuralPointMoment, Torque>
    {
        public ExcelStructuralPointMomentConfiguration()
        {
            Property(x => x.Value)
                .HasUnitConfiguration(ConfigureTorqueUnitWithKilonewtonMetersAndKilopoundForceFeet);
        }
    }
}
