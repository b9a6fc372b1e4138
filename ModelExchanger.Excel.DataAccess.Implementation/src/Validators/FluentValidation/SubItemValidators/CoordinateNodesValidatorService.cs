/*
 * Checks that an object's three coordinate arrays describe a consistent list of nodes and returns
 * a CoordinateNodesValidationResult holding an error code and, for unparsed values, the offending
 * field name. The checks run in a fixed order and the first failure returns. If all three arrays
 * are empty, the object passes. A null or empty array next to a filled one, or arrays of unequal
 * length, fail as NotEqualLengths. Only after that is each array scanned for unparsed values, X
 * before Y before Z.
 */
using System.Linq;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// Coordinates nodes validator service
    /// </summary>
    public sealed class CoordinateNodesValidatorService : ICoordinateNodesValidatorService
    {
        /// <summary>
        /// Validates the specified excel has node coordinates.
        /// </summary>
        /// <param name="excelHasNodeCoordinates">The excel has node coordinates.</param>
        /// <returns></returns>
        public CoordinateNodesValidationResult Validate(IExcelHasNodeCoordinates excelHasNodeCoordinates)
        {
            // A null array and a zero-length array both count as empty; when all three are empty
            // there are no nodes to check and the object is valid.
            var isAllCoordinatesEmpty =
                (excelHasNodeCoordinates.CoordinatesX == null || excelHasNodeCoordinates.CoordinatesX.Length == 0) &&
                (excelHasNodeCoordinates.CoordinatesY == null || excelHasNodeCoordinates.CoordinatesY.Length == 0) &&
                (excelHasNodeCoordinates.CoordinatesZ == null || excelHasNodeCoordinates.CoordinatesZ.Length == 0);

            if (isAllCoordinatesEmpty)
            {
                // no coordinates in excel
                return new CoordinateNodesValidationResult();
            }

            // Reached only when at least one array has values, so a null array here means the
            // columns are out of step, and it is reported as NotEqualLengths rather than with a
            // code of its own.
            var hasCoordinateArrayNull = excelHasNodeCoordinates.CoordinatesX == null ||
                                         excelHasNodeCoordinates.CoordinatesY == null ||
                                         excelHasNodeCoordinates.CoordinatesZ == null;

            if (hasCoordinateArrayNull)
            {
                return new CoordinateNodesValidationResult(CoordinateNodesValidationErrorCode.NotEqualLengths);
            }

            // For example, X = [1, 2], Y = [] and Z = [3, 4]: no array is null, but Y is empty
            // while the others are not, so this is false and the result is NotEqualLengths.
            var isAllCoordinatesNonempty = excelHasNodeCoordinates.CoordinatesX.Length != 0 &&
                                           excelHasNodeCoordinates.CoordinatesY.Length != 0 &&
                                           excelHasNodeCoordinates.CoordinatesZ.Length != 0;

            if (!isAllCoordinatesNonempty)
            {
                return new CoordinateNodesValidationResult(CoordinateNodesValidationErrorCode.NotEqualLengths);
            }

            // all coords not empty
            // check if lengths of arrays in the object are equal
            if ((excelHasNodeCoordinates.CoordinatesX.Length != excelHasNodeCoordinates.CoordinatesY.Length) ||
                (excelHasNodeCoordinates.CoordinatesX.Length != excelHasNodeCoordinates.CoordinatesZ.Length) ||
                (excelHasNodeCoordinates.CoordinatesY.Length != excelHasNodeCoordinates.CoordinatesZ.Length))
            {
                // Lengths 3, 3 and 2 pass the X-to-Y comparison but fail X-to-Z and end here.
                return new CoordinateNodesValidationResult(CoordinateNodesValidationErrorCode.NotEqualLengths);
            }

            // if lenghtht are equal them check if the individual values can be parsed
            if (excelHasNodeCoordinates.CoordinatesX.Any(x => x.UnitsNetEquals(null)))
            {
                // An element equal to null by UnitsNetEquals is taken as a value that could not be
                // parsed; the field name given here is what CoordinateNodesValidator puts into its
                // message.
                return new CoordinateNodesValidationResult(CoordinateNodesValidationErrorCode.NotAllDoubles, nameof(excelHasNodeCoordinates.CoordinatesX));
            }

            if (excelHasNodeCoordinates.CoordinatesY.Any(x => x.UnitsNetEquals(null)))
            {
                return new CoordinateNodesValidationResult(CoordinateNodesValidationErrorCode.NotAllDoubles, nameof(excelHasNodeCoordinates.CoordinatesY));
            }

            if (excelHasNodeCoordinates.CoordinatesZ.Any(x => x.UnitsNetEquals(null)))
            {
                return new CoordinateNodesValidationResult(CoordinateNodesValidationErrorCode.NotAllDoubles, nameof(excelHasNodeCoordinates.CoordinatesZ));
            }

            // All three arrays are non-empty, equal in length and hold no null values.
            return new CoordinateNodesValidationResult();
        }
    }
}
