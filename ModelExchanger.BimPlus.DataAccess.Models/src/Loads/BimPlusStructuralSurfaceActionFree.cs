/*
 * Holds a surface load placed by free curves and coordinates, with its direction, validity range
 * and a replaceable load definition that supplies the scale.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    using System.Collections.Generic;

    using Interfaces;

    using Shared.Models.Enums;

    using Subtypes;
    

    using ModelExchanger.AnalysisDataModel.Enums;
    using AnalysisDataModel.Subtypes.Load;


    public sealed class BimPlusStructuralSurfaceActionFree : BimPlusObjectAbstract, IBimPlusScalableLoad
    {
        public BimPlusStructuralLoadCase LoadCase { get; set; }
        public string LoadCaseName { get; set; }
        public IReadOnlyList<BimPlusCurve<BimPlusCoordinate>> Curves { get; set; }
        public ActionDirection Direction { get; set; }
        public ActionLoadType Type { get; set; }
        public string TypeOther { get; set; }
        public Validity Validity { get; set; }
        public double? ValidityFrom { get; set; }
        public double? ValidityTo { get; set; }
        /// <summary>
        /// Backing field for the lazily created default below.
        /// </summary>
        private IStructuralSurfaceActionFreeLoad loadDefinition;
        public IStructuralSurfaceActionFreeLoad LoadDefinition
        {
            // Reading LoadDefinition when none was set stores and returns a uniform load of 0, so
            // a read never gives null; setting null brings back that default on the next read.
            get => loadDefinition ?? (loadDefinition = new StructuralSurfaceActionFreeLoadUniform(0));
            set => loadDefinition = value;
        }

        public SurfaceDistribution Distribution { get; set; }
        public string Q { get; set; }
        public FreeLoadCoordinateSystem CoordinateSystem { get; set; }
        public Location Location { get; set; }
        public string CoordinatesX { get; set; }
        public string CoordinatesY { get; set; }
        public string CoordinatesZ { get; set; }
        public string Edges { get; set; }
        /// <summary>
        /// ScaleValue comes from the load definition, so an object with no definition set is scaled
        /// by the zero uniform default.
        /// </summary>
        public double ScaleValue => LoadDefinition.GetScale();
    }
}
