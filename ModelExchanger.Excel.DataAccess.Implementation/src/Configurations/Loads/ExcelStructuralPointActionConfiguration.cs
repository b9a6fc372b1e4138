/*
 * Maps point force actions on top of the shared point-load layout. The base constructor runs first
 * and places every common column; this constructor then gives Value its force units and adds a
 * direction vector column.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    /// <summary>
    /// Represents excel configuration of <see cref="ExcelStructuralPointAction"/> class.
    /// </summary>
    public sealed class ExcelStructuralPointActionConfiguration : ExcelStructuralPointLoadBaseConfiguration<ExcelStructuralPointAction, Force>
    {
        private const int vectorOrder = 8;

        public ExcelStructuralPointActionConfiguration()
        {
            Property(x => x.Value)
                .HasUnitConfiguration(ConfigureForceUnitWithKilonewtonsAndKilopoundsForce);

            // Order 8 is the gap the base layout leaves between Value at 7 and LoadCase at 9. The
            // X;Y;Z vector is read as a string and versioned from 2.0.0.
            Property(x => x.DirectionVector)
                .HasOrder(vectorOrder)
                .HasHeader("Vector (X;Y;Z) {unit}")
                .HasUnitConfiguration(config => config.HasUnitHeader("[kN]", "[k]"))
                .ShouldBeReadAs(typeof(string))
                .IsVersionedFrom(new Version(2, 0, 0));
        }
    }
}
