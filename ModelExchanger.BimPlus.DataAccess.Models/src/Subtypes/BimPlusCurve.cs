/*
 * Generic curve over any IBimPlusCoordinate type, with a shape kind, start and end nodes and a
 * node list.
 */
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;

namespace ModelExchanger.BimPlus.DataAccess.Models.Subtypes
{
    public class BimPlusCurve<TCoordinate> where TCoordinate : IBimPlusCoordinate
    {
        public CurveGeometricalShape GeometricalShape { get; set; }
        /// <summary>
        /// Start, end and Nodes are separate properties, and nothing here requires them to agree.
        /// </summary>
        public TCoordinate NodeStart { get; set; }
        public TCoordinate NodeEnd { get; set; }
        public IReadOnlyList<TCoordinate> Nodes { get; set; }
    }
}
