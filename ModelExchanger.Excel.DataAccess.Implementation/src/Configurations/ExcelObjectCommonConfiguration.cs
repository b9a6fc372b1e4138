/*
 * Registers how Excel object properties are ordered and how their UnitsNet quantities convert to
 * and from plain numbers in a metric or an imperial unit. The constructor fixes the order of Name
 * and Id for every derived configuration, and the protected helpers each take a unit property
 * configuration and give it one metric and one imperial conversion. Each conversion pairs a
 * getter, which reads the quantity as a number in that unit, with a setter, which rebuilds the
 * quantity from a boxed number, plus a bracketed unit label. Nullable variants map null to null,
 * while most non-nullable ones fall back to zero or need a non-null boxed double.
 */
using System.Linq;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations
{
    /// <summary>
    /// Abstract, so it is only used through configurations of concrete ExcelObjectBase types;
    /// TObject also fixes the instance type that the two-argument converters in
    /// ConfigureLengthUnitWithMetersAndFeetOrDouble receive.
    /// </summary>
    public abstract class ExcelObjectCommonConfiguration<TObject> : ExcelObjectConfiguration<TObject>
        where TObject : ExcelObjectBase
    {
        public ExcelObjectCommonConfiguration()
        {
            // A base constructor body runs before any derived constructor body, so these orders
            // are in place before a derived configuration adds its own properties: Name gets order
            // 1 and Id gets order 1000.
            Property(x => x.Id).HasOrder(1000);
            Property(x => x.Name).HasOrder(1);
        }

        /// <summary>
        /// Null passes through in both directions. For example, a stored 1 m reads back as about
        /// 3.2808 through the imperial getter, and writing 3.2808 through the imperial setter gives
        /// roughly 1 m again.
        /// </summary>
        protected void ConfigureLengthUnitWithMetersAndFeet(
            ExcelObjectUnitPropertyConfiguration<Length?> unitConfig)
        {
            // Meters and Feet
            unitConfig.HasMetricUnit(unit => unit?.Meters, value => value == null ? (Length?) null : Length.FromMeters((double) value), "[m]");
            // The setter unboxes value straight to double, so a non-null cell value has to arrive
            // as a boxed double; a boxed int or string would make the cast throw.
            unitConfig.HasImperialUnit(unit => unit?.Feet, value => value == null ? (Length?) null : Length.FromFeet((double) value), "[ft]");
        }
        
        /// <summary>
        /// Converts whole arrays element by element and keeps nullable elements: a null array stays
        /// null, and each null entry stays null in the result.
        /// </summary>
        protected void ConfigureLengthUnitArrayWithMetersAndFeet(
            ExcelObjectUnitPropertyConfiguration<Length?[]> unitConfig)
        {
            // Meters and Feet
            unitConfig.HasMetricUnit(units => units?.Select(unit => unit?.Meters).ToArray(), values =>
                {
                    // The incoming object has to be a double?[]; a double[] cannot be cast to
                    // double?[] in the CLR, so that shape would throw here.
                    var doubleArray = (double?[]) values;
                    // The null check before the cast means a gap in the input array becomes a null
                    // Length rather than an exception.
                    return doubleArray?.Select(value => value == null ? (Length?) null : Length.FromMeters((double) value!)).ToArray();
                }, "[m]");
            unitConfig.HasImperialUnit(units => units?.Select(unit => unit?.Feet).ToArray(), values =>
                {
                    var doubleArray = (double?[]) values;
                    return doubleArray?.Select(value => value == null ? (Length?) null : Length.FromFeet((double) value!)).ToArray();
                }, "[ft]");
        }

        /// <summary>
        /// The element type here is non-nullable Length, so the getter reads every element directly
        /// and the setter cannot keep a gap as null.
        /// </summary>
        protected void ConfigureLengthUnitArrayWithMillimetersAndInches(
            ExcelObjectUnitPropertyConfiguration<Length[]> unitConfig)
        {
            // Millimeters and Inches
            unitConfig.HasMetricUnit(
                units => units?.Select(unit => unit.Millimeters).ToArray(),
                values =>
                {
                    var doubleArray = (double?[]) values;
                    // A null entry becomes Length.Zero, so the input [null, 12.5] turns into [0 m,
                    // 12.5 mm] and the gap is lost once the value is read back.
                    return doubleArray?.Select(value => value == null ? Length.Zero : Length.FromMillimeters((double) value!)).ToArray();
                }, "[mm]");
            unitConfig.HasImperialUnit(
                units => units?.Select(unit => unit.Inches).ToArray(),
                values =>
                {
                    var doubleArray = (double?[]) values;
                    // This follows the same zero-for-null rule in inches; for example, [25.4] read
                    // back through the metric getter gives [645.16] mm.
                    return doubleArray?.Select(value => value == null ? Length.Zero : Length.FromInches((double) value!)).ToArray();
                }, "[in]");
        }

        /// <summary>
        /// Handles a value that may be either a Length or a bare number. The getter converts only a
        /// Length and passes anything else through unchanged. The setter builds a Length only when
        /// the owning instance implements IExcelHasCoordinateDefinition and its
        /// CoordinateDefinition is exactly "Absolute", using an ordinal, case-sensitive comparison.
        /// In every other case it keeps the raw value, so 2.5 stays a plain 2.5 instead of becoming
        /// 2.5 m. The result therefore depends on CoordinateDefinition already being set on the
        /// instance when this setter runs.
        /// </summary>
        protected void ConfigureLengthUnitWithMetersAndFeetOrDouble(
            ExcelObjectUnitPropertyConfiguration<TObject, object> unitConfig)
        {
            // Meters and Feet
            unitConfig.HasMetricUnit(
                (instance, value) => value is Length unit ? unit.Meters : value,
                (instance, value) => instance is IExcelHasCoordinateDefinition obj &&
                                     obj.CoordinateDefinition == "Absolute"
                    ? Length.FromMeters((double) value)
                    : value, "[m]");
            // The feet side uses the same rule, and in the "Absolute" case the value has to be a
            // non-null boxed double for the cast to succeed.
            unitConfig.HasImperialUnit(
                (instance, value) => value is Length unit ? unit.Feet : value,
                (instance, value) => instance is IExcelHasCoordinateDefinition obj &&
                                     obj.CoordinateDefinition == "Absolute"
                    ? Length.FromFeet((double) value)
                    : value, "[ft]");
        }
        
        /// <summary>
        /// This is the nullable single-value form. Null stays null, and 25.4 mm reads back as 1 in.
        /// </summary>
        protected void ConfigureLengthUnitWithMillimetersAndInches(
            ExcelObjectUnitPropertyConfiguration<Length?> unitConfig)
        {
            // Millimeters and Inches
            unitConfig.HasMetricUnit(unit => unit?.Millimeters, value => value == null ? (Length?) null : Length.FromMillimeters((double) value), "[mm]");
            unitConfig.HasImperialUnit(unit => unit?.Inches, value => value == null ? (Length?) null : Length.FromInches((double) value), "[in]");
        }

        /// <summary>
        /// The non-nullable overload has no null branch, so the setter expects a non-null boxed
        /// double and would throw on null.
        /// </summary>
        protected void ConfigureLengthUnitWithMillimetersAndInches(
            ExcelObjectUnitPropertyConfiguration<Length> unitConfig)
        {
            // Millimeters and Inches
            unitConfig.HasMetricUnit(unit => unit.Millimeters, value => Length.FromMillimeters((double) value), "[mm]");
            unitConfig.HasImperialUnit(unit => unit.Inches, value => Length.FromInches((double) value), "[in]");
        }

        /// <summary>
        /// The metric side checks for null here. On the imperial side, both the read and the write
        /// go through the shared ForcePerLength extension methods, so null handling for kips per
        /// foot is left to them.
        /// </summary>
        protected void ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot(
            ExcelObjectUnitPropertyConfiguration<ForcePerLength?> unitConfig)
        {
            // Kilonewtons per Meter and Kilopounds force per Foot
            unitConfig.HasMetricUnit(unit => unit?.KilonewtonsPerMeter,
                value => value == null ? (ForcePerLength?) null : ForcePerLength.FromKilonewtonsPerMeter((double) value), "[kN/m]");
            unitConfig.HasImperialUnit(unit => unit?.KilopoundsForcePerFoot(),
                value => ForcePerLengthExtensions.KilopoundsForcePerFoot((double?) value), "[k/ft]");
        }

        /// <summary>
        /// This differs from the kilonewton variant only in its metric scale: 1 MN/m is 1000 kN/m,
        /// while the imperial column stays in kips per foot.
        /// </summary>
        protected void ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot(
            ExcelObjectUnitPropertyConfiguration<ForcePerLength?> unitConfig)
        {
            // Meganewtons per Meter and Kilopounds force per Foot
            unitConfig.HasMetricUnit(unit => unit?.MeganewtonsPerMeter,
                value => value == null ? (ForcePerLength?) null : ForcePerLength.FromMeganewtonsPerMeter((double) value), "[MN/m]");
            unitConfig.HasImperialUnit(unit => unit?.KilopoundsForcePerFoot(),
                value => ForcePerLengthExtensions.KilopoundsForcePerFoot((double?) value), "[k/ft]");
        }


        /// <summary>
        /// Both directions handle null locally, so a missing cell becomes a null TorquePerLength in
        /// either unit system.
        /// </summary>
        protected void ConfigureTorquePerLengthUnitWithKilonewtonMetersPerMeterAndKilopoundForceFeetPerFoot(
            ExcelObjectUnitPropertyConfiguration<TorquePerLength?> unitConfig)
        {
            // Kilonewton meters per Meter and Kilopound-force feet per Foot
            unitConfig.HasMetricUnit(unit => unit?.KilonewtonMetersPerMeter,
                value => value == null ? (TorquePerLength?) null : TorquePerLength.FromKilonewtonMetersPerMeter((double) value), "[kNm/m]");
            unitConfig.HasImperialUnit(
                unit => unit?.KilopoundForceFeetPerFoot,
                value => value == null
                    ? (TorquePerLength?) null
                    : TorquePerLength.FromKilopoundForceFeetPerFoot((double) value), "[k-ft/ft]");
        }

        /// <summary>
        /// The imperial side matches the kilonewton variant; only the metric unit changes, and 1
        /// MNm/m equals 1000 kNm/m.
        /// </summary>
        protected void ConfigureTorquePerLengthUnitWithMeganewtonMetersPerMeterAndKilopoundForceFeetPerFoot(
            ExcelObjectUnitPropertyConfiguration<TorquePerLength?> unitConfig)
        {
            // Meganewton meters per Meter and Kilopound-force feet per Foot
            unitConfig.HasMetricUnit(unit => unit?.MeganewtonMetersPerMeter,
                value => value == null ? (TorquePerLength?) null : TorquePerLength.FromMeganewtonMetersPerMeter((double) value), "[MNm/m]");
            unitConfig.HasImperialUnit(
                unit => unit?.KilopoundForceFeetPerFoot,
                value => value == null
                    ? (TorquePerLength?) null
                    : TorquePerLength.FromKilopoundForceFeetPerFoot((double) value), "[k-ft/ft]");
        }

        /// <summary>
        /// The property is non-nullable, so an empty value becomes zero instead of null.
        /// GetValueOrDefault turns a null metric input into 0 kN, and the coalesce turns a null
        /// result from the kip extension into Force.Zero.
        /// </summary>
        protected void ConfigureForceUnitWithKilonewtonsAndKilopoundsForce(
            ExcelObjectUnitPropertyConfiguration<Force> unitConfig)
        {
            // Kilonewtons and Kilopounds force
            unitConfig.HasMetricUnit(unit => unit.Kilonewtons, value => Force.FromKilonewtons(((double?) value).GetValueOrDefault()), "[kN]");
            // The read goes through the KilopoundsForce extension, and the write goes through its
            // static form taking a double?.
            unitConfig.HasImperialUnit(unit => unit.KilopoundsForce(),
                value => ForceExtensions.KilopoundsForce((double?) value) ?? Force.Zero, "[k]");
        }

        /// <summary>
        /// This is the nullable overload of the same pair. The metric setter maps null to null
        /// here, and the imperial setter relies on the extension's nullable result.
        /// </summary>
        protected void ConfigureForceUnitWithKilonewtonsAndKilopoundsForce(
            ExcelObjectUnitPropertyConfiguration<Force?> unitConfig)
        {
            // Kilonewtons and Kilopounds force
            unitConfig.HasMetricUnit(unit => unit?.Kilonewtons,
                value => value == null ? (Force?) null : Force.FromKilonewtons((double) value), "[kN]");
            unitConfig.HasImperialUnit(unit => unit?.KilopoundsForce(),
                value => ForceExtensions.KilopoundsForce((double?) value), "[k]");
        }
        
        /// <summary>
        /// The imperial getter calls the extension on the nullable value itself, without the
        /// null-conditional that the metric getter uses.
        /// </summary>
        protected void ConfigureForceUnitWithMeganewtonsAndKilopoundsForce(
            ExcelObjectUnitPropertyConfiguration<Force?> unitConfig)
        {
            // Meganewtons and Kilopounds force
            unitConfig.HasMetricUnit(unit => unit?.Meganewtons,
                value => value == null ? (Force?) null : Force.FromMeganewtons((double) value), "[MN]");
            unitConfig.HasImperialUnit(unit => unit.KilopoundsForce(),
                value => ForceExtensions.KilopoundsForce((double?) value), "[k]");
        }

        /// <summary>
        /// The torque is non-nullable, so null input in either unit becomes a zero torque through
        /// GetValueOrDefault instead of throwing.
        /// </summary>
        protected void ConfigureTorqueUnitWithKilonewtonMetersAndKilopoundForceFeet(
            ExcelObjectUnitPropertyConfiguration<Torque> unitConfig)
        {
            // Kilonewton Meters and Kilopound force Feet
            unitConfig.HasMetricUnit(
                unit => unit.KilonewtonMeters,
                value => Torque.FromKilonewtonMeters(((double?) value).GetValueOrDefault()), "[kNm]");
            unitConfig.HasImperialUnit(
                unit => unit.KilopoundForceFeet,
                value => Torque.FromKilopoundForceFeet(((double?) value).GetValueOrDefault()), "[k-ft]");
        }
        
        /// <summary>
        /// This nullable torque variant maps null to null both ways, unlike the non-nullable
        /// overload above, which maps it to zero.
        /// </summary>
        protected void ConfigureTorqueUnitWithKilonewtonMetersAndKilopoundForceFeet(
            ExcelObjectUnitPropertyConfiguration<Torque?> unitConfig)
        {
            // Kilonewton Meters and Kilopound force Feet
            unitConfig.HasMetricUnit(
                unit => unit?.KilonewtonMeters,
                value => value == null ? (Torque?) null : Torque.FromKilonewtonMeters((double) value), "[kNm]");
            unitConfig.HasImperialUnit(
                unit => unit?.KilopoundForceFeet,
                value => value == null ? (Torque?) null : Torque.FromKilopoundForceFeet((double) value), "[k-ft]");
        }

        /// <summary>
        /// Only the metric scale differs from the kilonewton-meter variant: 1 MNm is 1000 kNm, and
        /// kip-feet are used on the imperial side.
        /// </summary>
        protected void ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet(
            ExcelObjectUnitPropertyConfiguration<Torque?> unitConfig)
        {
            // Megantewton Meters and Kilopound force Feet
            unitConfig.HasMetricUnit(
                unit => unit?.MeganewtonMeters,
                value => value == null ? (Torque?) null : Torque.FromMeganewtonMeters((double) value), "[MNm]");
            unitConfig.HasImperialUnit(
                unit => unit?.KilopoundForceFeet,
                value => value == null ? (Torque?) null : Torque.FromKilopoundForceFeet((double) value), "[k-ft]");
        }

        /// <summary>
        /// Area-based pressure, nullable both ways; for example, a stored 47.88 kN/m2 reads back as
        /// about 1 k/ft2.
        /// </summary>
        protected void ConfigurePressureUnitWithKilonewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot(
            ExcelObjectUnitPropertyConfiguration<Pressure?> unitConfig)
        {
            // Kilonewtons per Square Meter and Kilopounds force per Square Foot
            unitConfig.HasMetricUnit(unit => unit?.KilonewtonsPerSquareMeter, value =>
                value == null ? (Pressure?) null : Pressure.FromKilonewtonsPerSquareMeter((double) value), "[kN/m2]");
            unitConfig.HasImperialUnit(unit => unit?.KilopoundsForcePerSquareFoot, value =>
                value == null ? (Pressure?) null : Pressure.FromKilopoundsForcePerSquareFoot((double) value), "[k/ft2]");
        }

        /// <summary>
        /// This is the megapascal-scale counterpart: 1 MN/m2 equals 1000 kN/m2, so the same stored
        /// pressure gives a number 1000 times smaller in the metric column.
        /// </summary>
        protected void ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot(
            ExcelObjectUnitPropertyConfiguration<Pressure?> unitConfig)
        {
            // Meganewtons per Square Meter and Kilopounds force per Square Foot
            unitConfig.HasMetricUnit(unit => unit?.MeganewtonsPerSquareMeter, value =>
                value == null ? (Pressure?) null : Pressure.FromMeganewtonsPerSquareMeter((double) value), "[MN/m2]");
            unitConfig.HasImperialUnit(unit => unit?.KilopoundsForcePerSquareFoot, value =>
                value == null ? (Pressure?) null : Pressure.FromKilopoundsForcePerSquareFoot((double) value), "[k/ft2]");
        }

        /// <summary>
        /// Conversion here includes an offset, not only a scale factor: a stored 20 °C reads back
        /// as 68 through the Fahrenheit getter, and writing 0 through that setter gives about
        /// -17.78 °C.
        /// </summary>
        protected void ConfigureTemperatureUnitWithDegreesCelciusAndDegreesFahrenheit(
            ExcelObjectUnitPropertyConfiguration<Temperature?> unitConfig)
        {
            // Degrees Celcius and Degrees Fahrenheit
            unitConfig.HasMetricUnit(unit => unit?.DegreesCelsius,
                value => value == null ? (Temperature?) null : Temperature.FromDegreesCelsius((double) value), "[°C]");
            unitConfig.HasImperialUnit(unit => unit?.DegreesFahrenheit,
                value => value == null ? (Temperature?) null : Temperature.FromDegreesFahrenheit((double) value), "[°F]");
        }

        /// <summary>
        /// A stored π/2 rad reads back as about 1570.8 through the milliradian getter and as 90000
        /// through the millidegree getter.
        /// </summary>
        protected void ConfigureAngleUnitWithMilliradiansAndMillidegrees(
            ExcelObjectUnitPropertyConfiguration<Angle?> unitConfig)
        {
            // Milliradians and Millidegrees
            unitConfig.HasMetricUnit(unit => unit?.Milliradians,
                value => value == null ? (Angle?) null : Angle.FromMilliradians((double) value), "[mrad]");
            unitConfig.HasImperialUnit(unit => unit?.Millidegrees,
                value => value == null ? (Angle?) null : Angle.FromMillidegrees((double) value), "[mdeg]");
        }

        /// <summary>
        /// Both systems read and write degrees, so switching the unit system leaves the number and
        /// its label unchanged. The setter expects a non-null boxed double.
        /// </summary>
        protected void ConfigureAngleUnitWithDegrees(ExcelObjectUnitPropertyConfiguration<Angle> unitConfig)
        {
            // Degrees
            unitConfig.HasMetricUnit(unit => unit.Degrees, value => Angle.FromDegrees((double) value), "[deg]");
            unitConfig.HasImperialUnit(unit => unit.Degrees, value => Angle.FromDegrees((double) value), "[deg]");
        }

        /// <summary>
        /// The imperial side goes through extension methods in both directions, and its getter
        /// calls the extension on the nullable value without a null-conditional.
        /// </summary>
        protected void ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees(
            ExcelObjectUnitPropertyConfiguration<RotationalStiffness?> unitConfig)
        {
            // Meganewton Meters per Radian and Kilopound force Feet per Degrees
            unitConfig.HasMetricUnit(unit => unit?.MeganewtonMetersPerRadian,
                value => value == null ? (RotationalStiffness?) null : RotationalStiffness.FromMeganewtonMetersPerRadian((double) value), "[MNm/rad]");
            unitConfig.HasImperialUnit(unit => unit.KilopoundForceFeetPerDegrees(),
                value => RotationalStiffnessExtensions.KilopoundForceFeetPerDegrees((double?) value), "[k-ft/deg]");
        }
        
        /// <summary>
        /// This is the per-length form of the rotational stiffness pair. The metric side checks for
        /// null here, while the imperial side leaves null handling to the
        /// RotationalStiffnessPerLength extensions.
        /// </summary>
        protected void ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot(
            ExcelObjectUnitPropertyConfiguration<RotationalStiffnessPerLength?> unitConfig)
        {
            // Meganewton Meters per Radian per Meter and Kilopound force Feet per Degrees per Foot
            unitConfig.HasMetricUnit(unit => unit?.MeganewtonMetersPerRadianPerMeter,
                value => value == null ? (RotationalStiffnessPerLength?) null : RotationalStiffnessPerLength.FromMeganewtonMetersPerRadianPerMeter((double) value), "[MNm/rad/m]");
            unitConfig.HasImperialUnit(unit => unit.KilopoundForceFeetPerDegreesPerFoot(),
                value => RotationalStiffnessPerLengthExtensions.KilopoundForceFeetPerDegreesPerFoot((double?) value), "[k-ft/deg/ft]");
        }

        /// <summary>
        /// Null maps to null in both directions. A non-null value has to be a boxed double to pass
        /// the cast.
        /// </summary>
        protected void ConfigureSpecificWeightUnitWithMeganewtonsPerCubicMeterAndKilopoundsForcePerCubicFoot(
            ExcelObjectUnitPropertyConfiguration<SpecificWeight?> unitConfig)
        {
            // Meganewtons per Cubic Meter and Kilopounds force per Cubic Foot
            unitConfig.HasMetricUnit(unit => unit?.MeganewtonsPerCubicMeter, value =>
                    value == null
                        ? (SpecificWeight?) null
                        : SpecificWeight.FromMeganewtonsPerCubicMeter((double) value!),
                "[MN/m3]");
            unitConfig.HasImperialUnit(unit => unit?.KilopoundsForcePerCubicFoot, value =>
                    value == null
                        ? (SpecificWeight?) null
                        : SpecificWeight.FromKilopoundsForcePerCubicFoot((double) value!),
                "[k/ft3]");
        }

        /// <summary>
        /// This is the non-nullable area overload, so the setter expects a non-null boxed double.
        /// For example, 1 m2 reads back as about 10.764 ft2.
        /// </summary>
        protected void ConfigureAreaUnitWithSquareMetersAndSquareFeet(ExcelObjectUnitPropertyConfiguration<Area> unitConfig)
        {
            // Square Meters and Square Feet
            unitConfig.HasMetricUnit(unit => unit.SquareMeters,
                value => Area.FromSquareMeters((double) value), "[m2]");
            unitConfig.HasImperialUnit(unit => unit.SquareFeet,
                value => Area.FromSquareFeet((double) value), "[ft2]");
        }

        /// <summary>
        /// This is the nullable area overload, in which null stays null both ways; C# overload
        /// resolution picks it for Area? property configurations.
        /// </summary>
        protected void ConfigureAreaUnitWithSquareMetersAndSquareFeet(
            ExcelObjectUnitPropertyConfiguration<Area?> unitConfig)
        {
            // Square Meters and Square Feet
            unitConfig.HasMetricUnit(unit => unit?.SquareMeters,
                value => value == null ? (Area?) null : Area.FromSquareMeters((double) value), "[m2]");
            unitConfig.HasImperialUnit(unit => unit?.SquareFeet,
                value => value == null ? (Area?) null : Area.FromSquareFeet((double) value), "[ft2]");
        }

        /// <summary>
        /// A quartic unit, so the scale factor is the length factor to the fourth power: 1 ft4 is
        /// about 0.00863 m4.
        /// </summary>
        protected void ConfigureAreaMomentOfInertiaUnitWithMetersToTheFourthAndFeetToTheFourth(
            ExcelObjectUnitPropertyConfiguration<AreaMomentOfInertia?> unitConfig)
        {
            // Meters to the Fourth and Feet to the Fourth
            unitConfig.HasMetricUnit(unit => unit?.MetersToTheFourth,
                value => value == null ? (AreaMomentOfInertia?) null : AreaMomentOfInertia.FromMetersToTheFourth((double) value), "[m4]");
            unitConfig.HasImperialUnit(unit => unit?.FeetToTheFourth,
                value => value == null ? (AreaMomentOfInertia?) null : AreaMomentOfInertia.FromFeetToTheFourth((double) value), "[ft4]");
        }

        /// <summary>
        /// Cubic meters and cubic feet, nullable both ways; 1 m3 reads back as about 35.315 ft3.
        /// </summary>
        protected void ConfigureVolumeUnitWithCubicMetersAndCubicFeet(
            ExcelObjectUnitPropertyConfiguration<Volume?> unitConfig)
        {
            // Cubic Meters and Cubic Feet
            unitConfig.HasMetricUnit(unit => unit?.CubicMeters,
                value => value == null ? (Volume?) null : Volume.FromCubicMeters((double) value), "[m3]");
            unitConfig.HasImperialUnit(unit => unit?.CubicFeet,
                value => value == null ? (Volume?) null : Volume.FromCubicFeet((double) value), "[ft3]");
        }
    }
}
