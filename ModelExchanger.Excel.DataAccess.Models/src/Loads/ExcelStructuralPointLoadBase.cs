/*
 * Supplies the fields shared by point loads on a node or member, and is generic over the quantity
 * type of the load value. The constraint limits TValue to UnitsNet quantity structs, so Value can
 * be nullable.
 */
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using System;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    public abstract class ExcelStructuralPointLoadBase<TValue>
        : ExcelObjectBase, IExcelPointStructuralReference, IExcelHasCoordinateDefinition
        where TValue : struct, IQuantity
    {
        public string ForceAction { get; set; }

        public string Type { get; set; }

        public string Direction { get; set; }

        /// <summary>
        /// Virtual so a subclass can override it, as the point action and point moment classes do.
        /// </summary>
        public virtual TValue? Value { get; set; }

        public string ReferenceNode { get; set; }

        public string ReferenceMember { get; set; }

        public string LoadCase { get; set; }

        
        public string CoordinateDefinition { get; set; }


        /// <summary>
        /// PositionX and DeltaX are typed as object and can hold any value, so readers must check
        /// the runtime type.
        /// </summary>
        public object PositionX { get; set; }


        public string Origin { get; set; }

        public string CoordinateSystem { get; set; }

        /// <summary>
        /// Null when no repeat count is given.
        /// </summary>
        public int? Repeat { get; set; }

        public object DeltaX { get; set; }
    }
}
