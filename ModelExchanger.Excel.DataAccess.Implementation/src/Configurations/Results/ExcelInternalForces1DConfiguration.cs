/*
 * Configures the "InternalForces1D" results worksheet for ExcelInternalForces1D, at the
 * Idf1_InternalForces1D slot of ExcelResultsWorksheetEnum. MemberName, Position and Case come
 * first in Order, followed by the force and moment values. N, Vy and Vz use the inherited force
 * unit setup and Mx, My and Mz use the torque setup, all with a three-decimal format. Position is
 * the only property whose unit conversion is written inline.
 */
using ModelExchanger.Excel.DataAccess.Models.Results;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Results
{
    public sealed class ExcelInternalForces1DConfiguration : ExcelObjectCommonConfiguration<ExcelInternalForces1D>
    {
        private enum Order
        {
            MemberName = 2,
            Position = 3,
            Case = 4,
            N = 5,
            Vy = 6,
            Vz = 7,
            Mx = 8,
            My = 9,
            Mz = 10,
            Extreme = 11,
        }

        private const string forceFormat = "0.000";
        private const string torqueFormat = "0.000";
        public ExcelInternalForces1DConfiguration()
        {
            HasWorksheetName("InternalForces1D");
            HasWorksheetOrder(ModelExchanger.Excel.DataAccess.Models.Infrastructure.ExcelResultsWorksheetEnum.Idf1_InternalForces1D);

            Property(x => x.MemberName)
                    .HasOrder(Order.MemberName)
                    .HasHeader("MemberName");

            // Position has no shared unit helper, so its metric and imperial conversions are given
            // as lambdas below. The {unit} token in its header pairs with the labels "[m]" and
            // "[ft]".
            Property(x => x.Position)
                    .HasOrder(Order.Position)
                    .HasHeader("Position dx {unit}")
                    .HasFormat("0.000")
                   .HasUnitConfiguration(
                    unitConfig =>
                    {
                        // Each unit needs a pair of functions: one reads a nullable Length as a
                        // nullable double, and the other rebuilds a Length from that double, with
                        // null passed through unchanged both ways. For example, a Length of 0.3048
                        // m is read as 0.3048 here and as 1.0 by the feet reader, and 1.0 read
                        // back through the imperial pair gives Length.FromFeet(1.0).
                        unitConfig.HasMetricUnit(unit => unit.HasValue ? (double?)unit.Value.Meters : null, value => value is null ? default(UnitsNet.Length?) : UnitsNet.Length.FromMeters((double)value), "[m]");
                        unitConfig.HasImperialUnit(unit => unit.HasValue ? (double?)unit.Value.Feet : null, value => value is null ? default(UnitsNet.Length?) : UnitsNet.Length.FromFeet((double)value), "[ft]");
                    });

            Property(x => x.Case)
                    .HasOrder(Order.Case);

            // The force and torque entries share the same format but differ in the inherited unit
            // helper each one passes.
            Property(x => x.N)
                    .HasOrder(Order.N)
                    .HasHeader("N {unit}")
                    .HasFormat("0.000")
                    .HasUnitConfiguration(ConfigureForceUnitWithKilonewtonsAndKilopoundsForce);


            Property(x => x.Vy)
                    .HasOrder(Order.Vy)
                    .HasHeader("Vy {unit}")
                    .HasFormat("0.000")
                    .HasUnitConfiguration(ConfigureForceUnitWithKilonewtonsAndKilopoundsForce);

            Property(x => x.Vz)
                    .HasOrder(Order.Vz)
                    .HasHeader("Vz {unit}")
                    .HasFormat("0.000")
                    .HasUnitConfiguration(ConfigureForceUnitWithKilonewtonsAndKilopoundsForce);

            Property(x => x.Mx)
                    .HasOrder(Order.Mx)
                    .HasHeader("Mx {unit}")
                    .HasFormat("0.000")
                    .HasUnitConfiguration(ConfigureTorqueUnitWithKilonewtonMetersAndKilopoundForceFeet);

            Property(x => x.My)
                    .HasOrder(Order.My)
                    .HasHeader("My {unit}")
                    .HasFormat("0.000")
                    .HasUnitConfiguration(ConfigureTorqueUnitWithKilonewtonMetersAndKilopoundForceFeet);

            Property(x => x.Mz)
                    .HasOrder(Order.Mz)
                    .HasHeader("Mz {unit}")
                    .HasFormat("0.000")
                    .HasUnitConfiguration(ConfigureTorqueUnitWithKilonewtonMetersAndKilopoundForceFeet);

            Property(x => x.Extreme)
                    .HasOrder(Order.Extreme);
        }
    }
}
