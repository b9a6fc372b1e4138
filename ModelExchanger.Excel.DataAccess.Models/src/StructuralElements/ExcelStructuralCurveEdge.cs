/*
 * Describes an edge of a 2D member through its node and segment lists, held as unparsed strings,
 * plus an optional parent Guid.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralCurveEdge : ExcelObjectBase
    {
        public ExcelStructuralCurveEdge()
        {
        }

        public string Member2D { get; set; }

        public string Nodes { get; set; }

        public string Segments { get; set; }

        public Guid? ParentId { get; set; }
    }
}
