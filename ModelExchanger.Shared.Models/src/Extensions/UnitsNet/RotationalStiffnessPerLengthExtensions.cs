/*
 * Converts between RotationalStiffnessPerLength in meganewton-metres per radian per metre and
 * plain doubles in kip-feet per degree per foot. It chains three steps: Torque for the moment,
 * Angle for the per-angle part and Length for the per-length part. The Angle and Length steps each
 * reinterpret the bare number in another unit to apply a scale factor. Nullable overloads map null
 * to null and otherwise delegate.
 */
using UnitsNet;

namespace ModelExchanger.Shared.Models.Extensions.UnitsNet
{
    public static class RotationalStiffnessPerLengthExtensions
    {
        public static RotationalStiffnessPerLength? KilopoundForceFeetPerDegreesPerFoot(this double? value)
        {
            if (value == null)
                return null;

            return KilopoundForceFeetPerDegreesPerFoot(value.Value);
        }

        public static RotationalStiffnessPerLength KilopoundForceFeetPerDegreesPerFoot(this double value)
        {
            var torque = Torque.FromKilopoundForceFeet(value);
            var newtonMeter = torque.MeganewtonMeters;
            // Reading the moment as radians and taking degrees multiplies by about 57.2958, giving
            // per radian.
            var radians = Angle.FromRadians(newtonMeter);
            var degrees = radians.Degrees;
            // Reading the number as metres and taking feet divides by 0.3048: 1 kip-ft/deg/ft
            // becomes about 0.07768 MN·m/rad, then about 0.2549 MN·m/rad/m.
            var meter = Length.FromMeters(degrees);
            var foot = meter.Feet;

            return RotationalStiffnessPerLength.FromMeganewtonMetersPerRadianPerMeter(foot);
        }

        public static double? KilopoundForceFeetPerDegreesPerFoot(this RotationalStiffnessPerLength? value)
        {
            if (value == null)
                return null;

            return KilopoundForceFeetPerDegreesPerFoot(value.Value);
        }

        public static double KilopoundForceFeetPerDegreesPerFoot(this RotationalStiffnessPerLength value)
        {
            var meganewtonMeter = Torque.FromMeganewtonMeters(value.MeganewtonMetersPerRadianPerMeter);
            var kiloPoundForceFeet = meganewtonMeter.KilopoundForceFeet;
            // The reverse path divides by about 57.2958 to get per degree, then multiplies by
            // 0.3048 to get per foot.
            var degrees = Angle.FromDegrees(kiloPoundForceFeet);
            var radians = degrees.Radians;
            var foot = Length.FromFeet(radians);
            var meter = foot.Meters;

            return meter;
        }
    }
}
