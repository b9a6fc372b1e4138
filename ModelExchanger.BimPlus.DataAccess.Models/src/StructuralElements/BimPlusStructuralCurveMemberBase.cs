/*
 * Common base for curve members and ribs. It holds end nodes, behaviour, shape, layer, length,
 * cross section and geometry, plus the 1D results attached to the member. Geometry is kept twice:
 * as the structured Curves list and as Nodes and Segments strings.
 */
using System;
using System.Collections.Generic;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;
using ModelExchanger.BimPlus.DataAccess.Models.Results.OneD;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    public abstract class BimPlusStructuralCurveMemberBase : BimPlusObjectAbstract
    {
        /// <summary>
        /// Starts as an empty list, so Results is empty rather than null before any assignment. The
        /// setter passes each new collection through Guard.IsNotNull before storing it.
        /// </summary>
        private IReadOnlyCollection<BimPlusResult1DBase> results = new List<BimPlusResult1DBase>();
        public IReadOnlyCollection<BimPlusResult1DBase> Results
        {
            get => results;
            set => results = Guard.IsNotNull(value, nameof(value));
        }

        public string BeginNode { get; set; }
        public string EndNode { get; set; }
        public CurveBehaviour Behaviour { get; set; }
        public CurveGeometricalShape GeometricalShape { get; set; }
        public string Layer { get; set; }
        public double Length { get; set; }
        public string CrossSectionName { get; set; }
        public BimPlusStructuralCrossSection CrossSection { get; set; }
        public IReadOnlyList<BimPlusCurve<BimPlusStructuralPointConnection>> Curves { get; set; }
        public string Nodes { get; set; }
        public string Segments { get; set; }
        public string ColorString { get; set; }
        public Guid? ParentId { get; set; }
    }
}
