/*
 * One face of a proxy element, given by element name and Index; Index is non-nullable and defaults
 * to 0.
 */
using System;

namespace ModelExchanger.Excel.DataAccess.Models.Subtypes
{
    public sealed class ExcelStructuralProxyElementFace : ExcelModuleObject
    {
        public ExcelStructuralProxyElementFace()
        {
        }

        public string StructuralProxyElement { get; set; }

        public int Index { get; set; }

        public string Definition { get; set; }
    }
}
