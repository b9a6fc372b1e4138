/*
 * Parses a semicolon-separated list of curve shapes, each optionally followed by a dash and a
 * count, and reports the first segment that is not acceptable. Each shape is mapped through
 * IEnumMapper to CurveGeometricalShape. Spline needs an integer count after the dash, Polyline is
 * always rejected, and any other mapped shape passes. A null or whitespace field is valid.
 */
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// Edge shapes validator service
    /// </summary>
    public sealed class EdgeShapesValidatorService : IEdgeShapesValidatorService
    {
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="enumMapper">The enum mapper.</param>
        public EdgeShapesValidatorService(IEnumMapper enumMapper)
        {
            enumMapper.IsNotNull(nameof(enumMapper));
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// Validates the specified edge field.
        /// </summary>
        /// <param name="edgeField">The edge field.</param>
        /// <returns></returns>
        public ValidationData IsValid(string edgeField)
        {
            if (!string.IsNullOrWhiteSpace(edgeField))
            {
                // Each segment keeps its trimmed text for the error message; the part before the
                // first dash is the shape and the part after it, untrimmed, is the count. For
                // 'Line;Spline-4' this gives Line with no count and Spline with count '4'.
                foreach (var curveShape in edgeField
                    .Trim()
                    .Split(';')
                    .Select(t => new {Original = t.Trim(), Splitted = t.Split('-')})
                    .Select(t => new
                    {
                        t.Original,
                        Shape = t.Splitted[0].Trim(),
                        Count = t.Splitted.Length > 1 ? t.Splitted[1] : null
                    }))
                {
                    // Catches empty segments, such as the one after a trailing ';' in 'Line;' or a
                    // segment starting with '-'.
                    if (string.IsNullOrWhiteSpace(curveShape.Shape))
                    {
                        return new ValidationData(false, curveShape.Original);
                    }

                    // A null result means the shape text did not map to any CurveGeometricalShape
                    // member.
                    var validationResult = enumMapper.StringToEnum(typeof(CurveGeometricalShape), curveShape.Shape);
                    if (validationResult == null)
                    {
                        return new ValidationData(false, curveShape.Original);
                    }

                    // There is an invalid value on the right side (f.e. Parable) we can't parse the second value on the right side (f.e. Parable-5)
                    var curveEnum = (CurveGeometricalShape) validationResult;
                    switch (curveEnum)
                    {
                        case CurveGeometricalShape.Spline:
                            // int.TryParse fails on a null count, so 'Spline' without '-n' is
                            // rejected; 'Spline-4' passes and 'Spline-x' fails.
                            if (!int.TryParse(curveShape.Count, out _))
                            {
                                return new ValidationData(false, curveShape.Original);
                            }

                            break;
                        case CurveGeometricalShape.Polyline:
                            // Polyline is rejected whether or not a count follows it.
                            return new ValidationData(false, curveShape.Original);
                        // Every other mapped shape passes, and anything after its dash is not
                        // checked.
                        default:
                            continue;
                    }
                }
            }

            return new ValidationData(true, null);
        }
    }
}
