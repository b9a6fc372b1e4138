/*
 * Holds one material's type, quality and physical values as plain settable properties with no
 * logic.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Libraries
{
    using AnalysisDataModel.Enums;

    using StructuralElements;

    public sealed class BimPlusStructuralMaterial : BimPlusObjectAbstract
    {
        public MaterialType Type { get; set; }
        public string Quality { get; set; }
        /// <summary>
        /// These values are non-nullable doubles, so an unset value reads as 0 rather than null.
        /// </summary>
        public double UnitMass { get; set; }
        public double EModulus { get; set; }
        public double GModulus { get; set; }
        public double PoissonCoefficient { get; set; }
        public double ThermalExpansion { get; set; }
        public string Subtype { get; set; }
        public string DesignProperties { get; set; }
        public string StructuralName { get; set; }
    }
}
