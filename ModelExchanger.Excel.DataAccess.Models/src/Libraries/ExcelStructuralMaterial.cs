/*
 * Models one material record: text for type, subtype, quality and design properties, and nullable
 * UnitsNet quantities for mass density, the E and G moduli and thermal expansion, so an absent
 * value stays null.
 */
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using System;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Libraries
{
    public sealed class ExcelStructuralMaterial
        : ExcelObjectBase
    {
        public string Type { get; set; }

        public string Subtype { get; set; }

        public string Quality { get; set; }

        public Density? UnitMass { get; set; }

        public Pressure? EModulus { get; set; }

        public Pressure? GModulus { get; set; }

        /// <summary>
        /// A plain nullable double, because this coefficient has no unit.
        /// </summary>
        public double? PoissonCoefficient { get; set; }

        public CoefficientOfThermalExpansion? ThermalExpansion { get; set; }

        public string DesignProperties { get; set; }
    }
}
