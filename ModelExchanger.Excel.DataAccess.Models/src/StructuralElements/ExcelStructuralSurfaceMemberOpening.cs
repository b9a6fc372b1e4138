using System;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    /// <summary>
    /// Excel structural class that represents surface member opening
    /// </summary>
    public sealed class ExcelStructuralSurfaceMemberOpening
        : ExcelObjectBase
    {
        /// <summary>
        /// Gets or sets the parent member 2d name.
        /// </summary>
        /// <value>
        /// The parent member 2d.
        /// </value>
        public string Member2D { get; set; }

        /// <summary>
        /// Gets or sets the nodes.
        /// space or comma separated values
        /// </summary>
        /// <value>
        /// The nodes.
        /// </value>
        public string Nodes { get; set; }

        /// <summary>
        /// Gets or sets the EdgeShapes.
        /// space or comma separated values
        /// </summary>
        /// <value>
        /// The edge shapes.
        /// </value>
        public string EdgeShapes { get; set; }

        /// <summary>
        /// Gets or sets the Area.
        /// </summary>
        /// <value>
        /// The area.
        /// </value>
        public Area Area { get; set; }

        /// <summary>
        /// Gets or sets the parent id.
        /// </summary>
        /// <value>
        /// The parent id.
        /// </value>
        public Guid? ParentId { get; set; }
    }
}
