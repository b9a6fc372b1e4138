/*
 * Describes a rigid link between nodes, with per-axis constraint types, stiffnesses and
 * resistances in the same units as the rigid cross. Unlike the rigid cross, every axis type starts
 * as "Rigid" and the hinge position starts as a text name, so a new instance holds these values
 * rather than null.
 */
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelRelConnectsRigidLink : ExcelObjectBase,
        IExcelHasTranslationConstraints<ForcePerLength?, Force?>,
        IExcelHasTranslationConstraints<ForcePerLength?>,
        IExcelHasRotationConstraints<RotationalStiffness?, Torque?>,
        IExcelHasRotationConstraints<RotationalStiffness?>
    {
        /// <summary>
        /// Shared initial value for all six axis type properties; changing it changes every one of
        /// those defaults at once.
        /// </summary>
        private const string defaultConstraintType = "Rigid";

        public ExcelRelConnectsRigidLink()
        {
        }

        /// <summary>
        /// A single string, not an array as in the rigid cross; nothing here splits or checks it.
        /// </summary>
        public string Nodes { get; set; }

        /// <summary>
        /// Starts as the name of the HingesPosition enum's zero value, produced by calling ToString
        /// on its default.
        /// </summary>
        public string HingesPosition { get; set; } = default(ModelExchanger.AnalysisDataModel.Enums.HingesPosition).ToString();

        public string TranslationXType { get; set; } = defaultConstraintType;

        public ForcePerLength? TranslationXStiffness { get; set; }

        public Force? TranslationXResistance { get; set; }

        public string TranslationYType { get; set; } = defaultConstraintType;

        public ForcePerLength? TranslationYStiffness { get; set; }

        public Force? TranslationYResistance { get; set; }

        public string TranslationZType { get; set; } = defaultConstraintType;

        public ForcePerLength? TranslationZStiffness { get; set; }

        public Force? TranslationZResistance { get; set; }

        public string RotationXType { get; set; } = defaultConstraintType;

        public RotationalStiffness? RotationXStiffness { get; set; }

        public Torque? RotationXResistance { get; set; }

        public string RotationYType { get; set; } = defaultConstraintType;

        public RotationalStiffness? RotationYStiffness { get; set; }

        public Torque? RotationYResistance { get; set; }

        public string RotationZType { get; set; } = defaultConstraintType;

        public RotationalStiffness? RotationZStiffness { get; set; }

        public Torque? RotationZResistance { get; set; }
    }
}
