/*
 * Converts between UnitsNet Force values and plain doubles in kilopounds-force, multiplying
 * pounds-force by 0.001 on the way out and by 1000 on the way in. The nullable overloads map null
 * to null and otherwise delegate to the plain ones.
 */
using System;
using UnitsNet;

namespace ModelExchanger.Shared.Models.Extensions.UnitsNet
{
    public static class ForceExtensions
    {
        public static double KilopoundsForce(this Force value)
        {
            // Example: a 4500 lbf force returns 4.5.
            return value.PoundsForce * 0.001;
        }

        public static double? KilopoundsForce(this Force? value)
        {
            if (value == null)
                return null;

            return KilopoundsForce(value.Value);
        }

        public static Force KilopoundsForce(this double value)
        {
            return Force.FromPoundsForce(value * 1000);
        }

        /// <summary>
        /// Convert from kilopounds to Force
        /// </summary>
        public static Force? KilopoundsForce(this double? value)
        {
            if (value == null)
                return null;

            return KilopoundsForce(value.Value);
        }
    }
}
