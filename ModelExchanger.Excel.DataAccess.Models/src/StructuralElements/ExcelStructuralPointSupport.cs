/*
 * Describes a support at a named node with a constraint type and stiffness for each axis but no
 * resistance. Translational stiffness is ForcePerLength and rotational stiffness is
 * RotationalStiffness, matching the one-argument constraint interfaces it declares. Every property
 * starts null, so no axis type is assumed until one is set.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralPointSupport : ExcelObjectBase,
        IExcelHasTranslationConstraints<ForcePerLength?>,
        IExcelHasRotationConstraints<RotationalStiffness?>
    {
        public ExcelStructuralPointSupport()
        {
        }

        public string Node { get; set; }

        public string Type { get; set; }

        public string TranslationXType { get; set; }

        public ForcePerLength? TranslationXStiffness { get; set; }

        public string TranslationYType { get; set; }

        public ForcePerLength? TranslationYStiffness { get; set; }

        public string TranslationZType { get; set; }

        public ForcePerLength? TranslationZStiffness { get; set; }

        public string RotationXType { get; set; }

        public RotationalStiffness? RotationXStiffness { get; set; }

        public string RotationYType { get; set; }

        public RotationalStiffness? RotationYStiffness { get; set; }

        public string RotationZType { get; set; }

        public RotationalStiffness? RotationZStiffness { get; set; }
    }
}
