/*
 * Base for objects that constrain the six degrees of freedom. For each translation and rotation
 * axis it holds a ConstraintType and a nullable stiffness. Null means no stiffness was given,
 * which is not the same as 0.
 */
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.Base
{
    public abstract class BimPlusObjectWithConstraintsBase : BimPlusObjectAbstract
    {
        /// <summary>
        /// Properties come in type/stiffness pairs, one pair per axis.
        /// </summary>
        public ConstraintType TranslationXType { get; set; }
        public double? TranslationXStiffness { get; set; }
        public ConstraintType TranslationYType { get; set; }
        public double? TranslationYStiffness { get; set; }
        public ConstraintType TranslationZType { get; set; }
        public double? TranslationZStiffness { get; set; }
        public ConstraintType RotationXType { get; set; }
        public double? RotationXStiffness { get; set; }
        public ConstraintType RotationYType { get; set; }
        public double? RotationYStiffness { get; set; }
        public ConstraintType RotationZType { get; set; }
        public double? RotationZStiffness { get; set; }
    }
}
