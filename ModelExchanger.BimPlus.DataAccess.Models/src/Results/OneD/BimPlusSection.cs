/*
 * One result sample along a 1D member: a position X and the magnitude found there. The magnitude
 * setter passes values through Guard.IsNotNull.
 */
using GarveNor.CodeContracts;

using JetBrains.Annotations;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results.OneD
{
    public class BimPlusSection
    {
        private IBimPlusMagnitude magnitude;

        public double X { get; set; }

        public IBimPlusMagnitude Magnitude
        {
            get => this.magnitude;
            set => this.magnitude = Guard.IsNotNull(value, nameof(value));
        }

        /// <summary>
        /// Leaves Magnitude null and can be reached only from derived classes.
        /// </summary>
        protected BimPlusSection()
        {
        }

        public BimPlusSection(double x, IBimPlusMagnitude magnitude)
        {
            this.X = x;
            this.Magnitude = magnitude;
        }
    }
}
