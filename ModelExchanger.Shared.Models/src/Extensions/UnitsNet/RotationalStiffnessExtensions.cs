/*
 * Converts between RotationalStiffness in meganewton-metres per radian and plain doubles in
 * kip-feet per degree. Torque handles the moment, and Angle's radian-degree conversion, applied to
 * the bare number, handles the per-angle part. Nullable overloads map null to null.
 */
using UnitsNet;

namespace ModelExchanger.Shared.Models.Extensions.UnitsNet
{
    public static class RotationalStiffnessExtensions
    {
        public static RotationalStiffness? KilopoundForceFeetPerDegrees(this double? value)
        {
            if(value == null)
                return null;

            return KilopoundForceFeetPerDegrees(value.Value);
        }

        public static RotationalStiffness KilopoundForceFeetPerDegrees(this double value)
        {
            var torque = Torque.FromKilopoundForceFeet(value);
            var newtonMeter = torque.MeganewtonMeters;
            // Reading the moment as radians and taking degrees multiplies by about 57.2958,
            // turning per degree into per radian: 1 kip-ft/deg is about 0.0013558 MN·m, then about
            // 0.07768 MN·m/rad.
            var radians = Angle.FromRadians(newtonMeter);
            var degrees = radians.Degrees;

            return RotationalStiffness.FromMeganewtonMetersPerRadian(degrees);
        }

        public static double? KilopoundForceFeetPerDegrees(this RotationalStiffness? value)
        {
            if (value == null)
                return null;

            return KilopoundForceFeetPerDegrees(value.Value);
        }

        public static double KilopoundForceFeetPerDegrees(this RotationalStiffness value)
        {
            var meganewtonMeter = Torque.FromMeganewtonMeters(value.MeganewtonMetersPerRadian);
            var kiloPoundForceFeet = meganewtonMeter.KilopoundForceFeet;
            // Reading the figure as degrees and taking radians divides by about 57.2958, returning
            // to per degree.
            var degrees = Angle.FromDegrees(kiloPoundForceFeet);
            var radians = degrees.Radians;

            return radians;
        }
    }
}
