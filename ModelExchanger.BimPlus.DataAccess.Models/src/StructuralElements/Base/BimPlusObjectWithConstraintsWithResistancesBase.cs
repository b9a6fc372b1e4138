/*
 * Extends the constraint base with a nullable resistance for each degree of freedom. Derived types
 * therefore carry type, stiffness and resistance for all six axes.
 */
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.Base
{
    public abstract class BimPlusObjectWithConstraintsWithResistancesBase : BimPlusObjectWithConstraintsBase
    {
        public double? TranslationXResistance { get; set; }
        public double? TranslationYResistance { get; set; }
        public double? TranslationZResistance { get; set; }
        public double? RotationXResistance { get; set; }
        public double? RotationYResistance { get; set; }
        public double? RotationZResistance { get; set; }
    }
}
