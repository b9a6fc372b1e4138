/*
 * Describes a rigid cross connection between the members listed by name in Members, with a
 * constraint type string, a stiffness and a resistance for each translation and rotation axis.
 * Translational values use ForcePerLength stiffness and Force resistance; rotational ones use
 * RotationalStiffness and Torque. It is declared against both the two-argument and the
 * one-argument constraint interfaces with matching stiffness types, so code written for either
 * form can take it.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelRelConnectsRigidCross : ExcelObjectBase,
        IExcelHasTranslationConstraints<ForcePerLength?, Force?>,
        IExcelHasTranslationConstraints<ForcePerLength?>,
        IExcelHasRotationConstraints<RotationalStiffness?, Torque?>,
        IExcelHasRotationConstraints<RotationalStiffness?>
    {
        public ExcelRelConnectsRigidCross()
        {
        }

        /// <summary>
        /// Null until set; nothing here checks its length or its entries.
        /// </summary>
        public string[] Members { get; set; }

        /// <summary>
        /// Nullable, so an absent parent stays null rather than an empty Guid.
        /// </summary>
        public Guid? ParentId { get; set; }

        public string Type { get; set; }

        public string TranslationXType { get; set; }

        public string TranslationYType { get; set; }

        public string TranslationZType { get; set; }

        public string RotationXType { get; set; }

        public string RotationYType { get; set; }

        public string RotationZType { get; set; }

        public ForcePerLength? TranslationXStiffness { get; set; }

        public ForcePerLength? TranslationYStiffness { get; set; }

        public ForcePerLength? TranslationZStiffness { get; set; }

        public RotationalStiffness? RotationXStiffness { get; set; }

        public RotationalStiffness? RotationYStiffness { get; set; }

        public RotationalStiffness? RotationZStiffness { get; set; }

        public Force? TranslationXResistance { get; set; }

        public Force? TranslationYResistance { get; set; }

        public Force? TranslationZResistance { get; set; }

        public Torque? RotationXResistance { get; set; }

        public Torque? RotationYResistance { get; set; }

        public Torque? RotationZResistance { get; set; }
    }
}
