/*
 * Adds the member's local axis settings and its collection of result sections to the shared result
 * fields.
 */
using System.Collections.Generic;

using GarveNor.CodeContracts;

using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results.OneD
{
    public class BimPlusResult1DBase : BimPlusResultBase
    {
        /// <summary>
        /// Starts as an empty list, and the setter passes each new value through Guard.IsNotNull
        /// before storing it.
        /// </summary>
        private IReadOnlyCollection<BimPlusSection> sections = new List<BimPlusSection>();

        public double LCSRotation { get; set; }

        public CurveLCSType LCSType { get; set; }

        public double LcsX { get; set; }

        public double LcsY { get; set; }

        public double LcsZ { get; set; }

        public IReadOnlyCollection<BimPlusSection> Sections
        {
            get => this.sections;
            set => this.sections = Guard.IsNotNull(value, nameof(value));
        }
    }
}
