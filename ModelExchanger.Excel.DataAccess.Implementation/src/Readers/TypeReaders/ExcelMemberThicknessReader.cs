/*
 * Parses a surface member's thickness cell into up to three point and thickness pairs. A plain
 * number becomes the only thickness. Otherwise entries of the form "point:thickness" are separated
 * by ';'. Values are read with the invariant culture and become millimetres in metric or inches
 * otherwise. Parsed fields are written into the member's existing thickness object when there is
 * one, so fields that fail to parse keep their previous values.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Readers.TypeReaders
{
    using System;
    using System.Globalization;
    using System.Linq;
    using global::ModelExchanger.AnalysisDataModel.Enums;
    using global::ModelExchanger.Excel.DataAccess.Models.StructuralElements;
    using global::ModelExchanger.Excel.DataAccess.Models.Subtypes;
    using GarveNor.CodeContracts;
    using UnitsNet;

    public sealed class ExcelMemberThicknessReader : IExcelTypeReader
    {
        public Type ExcelType => typeof(ExcelMemberThickness);

        public object SetValueToRead(object instance, object rawValue, SystemOfUnits unitSystem)
        {
            instance.IsNotNull(nameof(instance));
            unitSystem.IsDefined(nameof(unitSystem));

            // IsOfType checks that the instance is an ExcelStructuralSurfaceMember before its
            // Thickness is reused.
            var member = instance.IsOfType<ExcelStructuralSurfaceMember>(nameof(instance));

            // Reusing the current object means a failed parse returns the thickness the member
            // already had, not a blank one.
            var result = member.Thickness ?? new ExcelMemberThickness();

            if (rawValue is null)
            {
                return result;
            }

            if (!(rawValue is string text))
            {
                return result;
            }

            var splitThicknesses = text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            // The ';' and ':' splits are flattened into one array, with empty pieces dropped. For
            // example, "A:10;B:20" becomes [A, 10, B, 20]: even indices hold points and odd
            // indices hold thicknesses.
            var values = splitThicknesses.SelectMany(part => part.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();

            switch (values.Length)
            {
                // A single numeric value sets a uniform thickness and clears all points. A single
                // value that is not a number falls through to default, where fewer than two values
                // change nothing.
                case 1 when double.TryParse(
                    values.First(),
                    NumberStyles.Any,
                    CultureInfo.InvariantCulture,
                    out double thickness):
                {
                    result.ThicknessFirst = this.ConversionImperialMetricForImport(thickness, unitSystem);
                    result.PointFirst = null;
                    result.PointSecond = null;
                    result.PointThird = null;
                    result.ThicknessSecond = null;
                    result.ThicknessThird = null;

                    break;
                }
                default:
                    {
                        // Each later pair is only tried after the earlier one. Each success clears
                        // the slots after it, so "A:10;B:20" leaves the third point and thickness
                        // null.
                        if (values.Length >= 2 && double.TryParse(
                            values[1],
                            NumberStyles.Any,
                            CultureInfo.InvariantCulture,
                            out double firstThickness))
                        {
                            result.PointFirst = values[0].Trim();
                            result.ThicknessFirst = this.ConversionImperialMetricForImport(firstThickness, unitSystem);
                            result.PointSecond = null;
                            result.PointThird = null;
                            result.ThicknessSecond = null;
                            result.ThicknessThird = null;
                        }

                        if (values.Length >= 4 && double.TryParse(
                            values[3],
                            NumberStyles.Any,
                            CultureInfo.InvariantCulture,
                            out double secondThickness))
                        {
                            result.PointSecond = values[2].Trim();
                            result.ThicknessSecond = this.ConversionImperialMetricForImport(secondThickness, unitSystem);
                            result.ThicknessThird = null;
                            result.PointThird = null;
                        }

                        // The third pair also needs exactly three ';' entries. With six values
                        // split as "A:1:B:2;C:3", the third pair is not read.
                        if (values.Length >= 6 && splitThicknesses.Length == 3 && double.TryParse(
                            values[5],
                            NumberStyles.Any,
                            CultureInfo.InvariantCulture,
                            out double thirdThickness))
                        {
                            result.PointThird = values[4].Trim();
                            result.ThicknessThird = this.ConversionImperialMetricForImport(thirdThickness, unitSystem);
                        }

                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Metric input is taken as millimetres, and any other system as inches.
        /// </summary>
        private Length ConversionImperialMetricForImport(double input, SystemOfUnits unit)
        {
            return unit == SystemOfUnits.Metric
                       ? Length.FromMillimeters(input)
                       : Length.FromInches(input);
        }
    }
}
