/*
 * Structural node: a named object with X, Y and Z that satisfies IBimPlusCoordinate. It can
 * therefore serve as the coordinate type of BimPlusCurve, and it carries 0D results.
 */
using System.Collections.Generic;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;
using ModelExchanger.BimPlus.DataAccess.Models.Results.ZeroD;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    public class BimPlusStructuralPointConnection : BimPlusObjectAbstract, IBimPlusCoordinate
    {
        /// <summary>
        /// Starts empty so Results is never null before a set; the setter runs each value through
        /// Guard.IsNotNull.
        /// </summary>
        private IReadOnlyCollection<BimPlusResult0DBase> results = new List<BimPlusResult0DBase>();
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public IReadOnlyCollection<BimPlusResult0DBase> Results
        {
            get => results;
            set => results = Guard.IsNotNull(value, nameof(value));
        }
    }
}
