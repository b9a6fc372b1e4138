using System;
using UnitsNet;


namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    /// <summary>
    /// Excel structural class that represents surface member region.
    /// </summary>
    public sealed class ExcelStructuralSurfaceMemberRegion
        : ExcelObjectBase
    {
        /// <summary>
        /// Gets or sets the material name.
        /// </summary>
        /// <value>
        /// The material.
        /// </value>
        public string Material { get; set; }

        /// <summary>
        /// Gets or sets the thickness.
        /// </summary>
        /// <value>
        /// The thickness.
        /// </value>
        public Length? Thickness { get; set; }

        /// <summary>
        /// Gets or sets the alignment.
        /// </summary>
        /// <value>
        /// The alignment.
        /// </value>
        public string Alignment { get; set; }

        /// <summary>
        /// Gets or sets the parent member 2d name.
        /// </summary>
        /// <value>
        /// The parent member 2d.
        /// </value>
        public string Member2D { get; set; }

        /// <summary>
        /// Gets or sets the nodes in case of polygons.
        /// space or comma separated values
        /// </summary>
        /// <value>
        /// The nodes.
        /// </value>
        public string Nodes { get; set; }

        /// <summary>
        /// Gets or sets the edge shape in case of polygons.
        /// space or comma separated values
        /// </summary>
        /// <value>
        /// The edge shapes.
        /// </value>
        public string EdgeShapes { get; set; }

        /// <summary>
        /// Gets or sets the eccentricity ez.
        /// </summary>
        /// <value>
        /// The eccentricity ez.
        /// </value>
        public Length EccentricityEz { get; set; }

        /// <summary>
        /// Gets or sets the area.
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
