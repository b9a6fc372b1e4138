/*
 * Describes a rigid connection of a node to 1D members, 2D members and their edges, with per-axis
 * constraint types, stiffnesses and resistances. All quantities are per length: translational
 * stiffness is Pressure with ForcePerLength resistance, and rotational stiffness is
 * RotationalStiffnessPerLength with TorquePerLength resistance. Like the rigid cross, it is
 * declared against both the two-argument and the one-argument constraint interfaces with matching
 * stiffness types.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelRelConnectsRigidMember : ExcelObjectBase,
        IExcelHasTranslationConstraints<Pressure?, ForcePerLength?>,
        IExcelHasTranslationConstraints<Pressure?>,
        IExcelHasRotationConstraints<RotationalStiffnessPerLength?, TorquePerLength?>,
        IExcelHasRotationConstraints<RotationalStiffnessPerLength?>
    {
        public ExcelRelConnectsRigidMember()
        {
        }

        /// <summary>
        /// Node and the four target lists are plain strings; nothing here splits or checks them,
        /// and all start null.
        /// </summary>
        public string Node { get; set; }

        public string Members2D { get; set; }

        public string Edges { get; set; }

        public string InternalEdges { get; set; }

        public string Members1D { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// Unlike the rigid link, the axis types have no default and stay null until assigned.
        /// </summary>
        public string TranslationXType { get; set; }

        public string TranslationYType { get; set; }

        public string TranslationZType { get; set; }

        public string RotationXType { get; set; }

        public string RotationYType { get; set; }

        public string RotationZType { get; set; }

        public Pressure? TranslationXStiffness { get; set; }

        public ForcePerLength? TranslationXResistance { get; set; }

        public Pressure? TranslationYStiffness { get; set; }

        public ForcePerLength? TranslationYResistance { get; set; }

        public Pressure? TranslationZStiffness { get; set; }

        public ForcePerLength? TranslationZResistance { get; set; }

        public RotationalStiffnessPerLength? RotationXStiffness { get; set; }

        public TorquePerLength? RotationXResistance { get; set; }

        public RotationalStiffnessPerLength? RotationYStiffness { get; set; }

        public TorquePerLength? RotationYResistance { get; set; }

        public RotationalStiffnessPerLength? RotationZStiffness { get; set; }

        public TorquePerLength? RotationZResistance { get; set; }
    }
}
