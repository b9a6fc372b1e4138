/*
 * Records, per load case name, the largest ScaleValue among its loads and turns load values into
 * ratios of it; before Initialize, and for unknown cases, both lookups return 1.
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GarveNor.CodeContracts;

    using ModelExchanger.BimPlus.DataAccess.Contracts;
    using ModelExchanger.BimPlus.DataAccess.Models;
    using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;
    using ModelExchanger.BimPlus.DataAccess.Models.Loads;

    public class BimPlusScaleManager : IBimPlusScaleManager
    {
        private Dictionary<string, double> _maximumsPerLoadCase = new Dictionary<string, double>();

        /// <inheritdoc />
        public void Initialize(IReadOnlyList<IBimPlusObject> bimPlusObjects)
        {
            bimPlusObjects.IsNotNull(nameof(bimPlusObjects));
            // Each call starts from an empty map, so a second Initialize discards the previous
            // maximums.
            this._maximumsPerLoadCase = new Dictionary<string, double>();
            var loadCases = bimPlusObjects.OfType<BimPlusStructuralLoadCase>().ToArray();
            foreach (var loadCase in loadCases)
            {
                // Loads match a case by LoadCase.Name; cases with no matching loads get no entry.
                var scaleableLoads = bimPlusObjects.OfType<IBimPlusScalableLoad>().Where(x => x.LoadCase.Name == loadCase.Name).ToArray();
                if (scaleableLoads.Any())
                {
                    this._maximumsPerLoadCase[loadCase.Name] = scaleableLoads.Max(x => x.ScaleValue);
                }
            }
        }

        /// <inheritdoc />
        public double Scale(string loadCase, double value)
        {
            loadCase.IsNotNullOrWhiteSpace(nameof(loadCase));
            // A stored maximum within 0.000001 of zero also yields 1, so the division below never
            // divides by zero.
            if (!this._maximumsPerLoadCase.Any() || !this._maximumsPerLoadCase.ContainsKey(loadCase) || Math.Abs(this._maximumsPerLoadCase[loadCase]) < 0.000001)
            {
                return 1;
            }

            const double MinRange = 0;
            var maxRange = this._maximumsPerLoadCase[loadCase];

            value.IsInRange(MinRange, maxRange, nameof(value));

            // Example: a maximum of 10 and a value of 4 give 0.4; values outside 0 to the maximum
            // are rejected by IsInRange.
            return Math.Abs(value / this._maximumsPerLoadCase[loadCase]);
        }

        /// <inheritdoc />
        public double GetMaxValueForLoadCase(string loadCase)
        {
            loadCase.IsNotNullOrWhiteSpace(nameof(loadCase));
            if (!this._maximumsPerLoadCase.Any() || !this._maximumsPerLoadCase.ContainsKey(loadCase))
            {
                return 1;
            }

            return this._maximumsPerLoadCase[loadCase];
        }
    }
}
