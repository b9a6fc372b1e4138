/*
 * Converts between ForcePerLength values in meganewtons per metre and plain doubles in
 * kilopounds-force per foot. Force handles the force part, and Length's metre-foot conversion,
 * applied to the bare number, handles the per-length part. The nullable overloads map null to null
 * and otherwise delegate.
 */
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.Shared.Models.Extensions.UnitsNet
{
    public static class ForcePerLengthExtensions
    {
        public static ForcePerLength? KilopoundsForcePerFoot(this double? value)
        {
            if (value == null)
                return null;

            return KilopoundsForcePerFoot(value.Value);
        }

        public static ForcePerLength KilopoundsForcePerFoot(this double value)
        {
            var kiloPoundForce = Force.FromPoundsForce(value * 1000);
            var megaNewton = kiloPoundForce.Meganewtons;
            // Reading the meganewton figure as metres and taking feet divides by 0.3048, which
            // turns per foot into per metre: 1 kip/ft gives about 0.0044482 MN, then about
            // 0.014594 MN/m.
            var meter = Length.FromMeters(megaNewton);
            var foot = meter.Feet;

            return ForcePerLength.FromMeganewtonsPerMeter(foot);
        }

        public static double? KilopoundsForcePerFoot(this ForcePerLength? instance)
        {
            if (instance == null)
                return null;

            return KilopoundsForcePerFoot(instance.Value);
        }

        public static double KilopoundsForcePerFoot(this ForcePerLength instance)
        {
            var meganewton = Force.FromMeganewtons(instance.MeganewtonsPerMeter);
            var kiloPoundForce = meganewton.PoundsForce * 0.001;
            // This mirrors the step above: reading the kip figure as feet and taking metres
            // multiplies by 0.3048, turning per metre back into per foot.
            var foot = Length.FromFeet(kiloPoundForce);
            var meter = foot.Meters;

            return meter;
        }
    }
}
