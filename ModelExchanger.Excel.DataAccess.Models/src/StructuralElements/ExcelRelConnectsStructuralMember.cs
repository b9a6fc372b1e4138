/*
 * Describes a connection placed on a member at a position, with a constraint type and stiffness
 * for each axis but no resistance. It uses the same stiffness units as the point support but
 * declares none of the constraint interfaces, so it cannot be handled through them.
 */
using System;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelRelConnectsStructuralMember : ExcelObjectBase
    {
        public ExcelRelConnectsStructuralMember()
        {
        }

        public string Member { get; set; }

        public string Position { get; set; }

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

        public Guid? ParentId { get; set; }
    }
}
