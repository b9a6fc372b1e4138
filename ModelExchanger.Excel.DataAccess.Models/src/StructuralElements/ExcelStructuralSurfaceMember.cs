using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using System;
using UnitsNet;


namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    /// <summary>
    /// Excel structural class that represents surface member 2D
    /// </summary>
    public sealed class ExcelStructuralSurfaceMember
        : ExcelObjectBase, IExcelIHasInternalNodes
    {
        /// <summary>
        /// Gets or sets the material name.
        /// </summary>
        /// <value>
        /// The material.
        /// </value>
        public string Material { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public string Type { get; set; }

        /// <summary>
        /// Thickness is created on demand, so setting the distribution before any other thickness
        /// data still keeps it, and reading it back gives null while Thickness is null.
        /// </summary>
        public string ThicknessType
        {
            get
            {
                return Thickness?.Distribution;
            }
            set
            {
                // Without this check, the first write of a distribution would throw a null
                // reference exception when no thickness object exists yet.
                if (Thickness == null)
                {
                    Thickness = new ExcelMemberThickness();
                }

                // Shares storage with Thickness.Distribution, so replacing Thickness later
                // discards the value set here.
                Thickness.Distribution = value;
            }
        }

        /// <summary>
        /// Holds the thickness data that ThicknessType reads and writes through; null until set or
        /// created by ThicknessType.
        /// </summary>
        public ExcelMemberThickness Thickness { get; set; }

        /// <summary>
        /// Gets or sets the alignment.
        /// </summary>
        /// <value>
        /// The alignment.
        /// </value>
        public string Alignment { get; set; }

        /// <summary>
        /// Gets or sets the nodes.
        /// space or comma separated values
        /// </summary>
        /// <value>
        /// The nodes.
        /// </value>
        public string Nodes { get; set; }
        /// <summary>
        /// Gets or sets the InternalNodes.
        /// space or comma separated values
        /// </summary>
        /// <value>
        /// The internal nodes.
        /// </value>
        public string InternalNodes { get; set; }

        /// <summary>
        /// Gets or sets the edgeShapes.
        /// space or comma separated values
        /// </summary>
        /// <value>
        /// The edge shapes.
        /// </value>
        public string EdgeShapes { get; set; }

        /// <summary>
        /// Gets or sets the layer.
        /// </summary>
        /// <value>
        /// The layer.
        /// </value>
        public string Layer { get; set; }

        /// <summary>
        /// Gets or sets the shifted local coordinate system.
        /// </summary>
        /// <value>
        /// The shifted local coordinate system.
        /// </value>
        public string LCSAdjustmentLCS { get; set; }

        /// <summary>
        /// Gets or sets the shifted local coordinate system eccentricity x.
        /// </summary>
        /// <value>
        /// The shifted local coordinate system eccentricity x.
        /// </value>
        public Length? LCSAdjustmentX { get; set; }

        /// <summary>
        /// Gets or sets the shifted local coordinate system eccentricity y.
        /// </summary>
        /// <value>
        /// The shifted local coordinate system eccentricity y.
        /// </value>
        public Length? LCSAdjustmentY { get; set; }

        /// <summary>
        /// Gets or sets the shifted local coordinate system eccentricity z.
        /// </summary>
        /// <value>
        /// The shifted local coordinate system eccentricity Z.
        /// </value>
        public Length? LCSAdjustmentZ { get; set; }

        /// <summary>
        /// Gets or sets the shifted local coordinate system rotation.
        /// </summary>
        /// <value>
        /// The  shifted local coordinate system rotation.
        /// </value>
        public Angle LCSAdjustmentRotation { get; set; }

        /// <summary>
        /// Gets or sets the analysis eccentricity z.
        /// </summary>
        /// <value>
        /// The analysis eccentricity z.
        /// </value>
        public Length AnalysisEccentricityZ { get; set; }

        /// <summary>
        /// Gets or sets the structural eccentricity z.
        /// </summary>
        /// <value>
        /// The structural eccentricity z.
        /// </value>
        public Length StructuralEccentricityZ { get; set; }

        /// <summary>
        /// Gets or sets the shape.
        /// </summary>
        /// <value>
        /// The shape.
        /// </value>
        public string Shape { get; set; }

        /// <summary>
        /// Gets or sets the behaviour.
        /// </summary>
        /// <value>
        /// The behaviour.
        /// </value>
        public string Behaviour { get; set; }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public string Color { get; set; }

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
