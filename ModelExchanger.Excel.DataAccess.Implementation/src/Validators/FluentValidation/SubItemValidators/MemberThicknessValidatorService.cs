/*
 * Checks that the thickness fields of an ExcelMemberThickness fit the distribution named in its
 * Distribution text, returning a ValidationData whose text is a readable reason. The distribution
 * is mapped to SurfaceDistributionVarying and one of three rule sets applies. Constant needs one
 * non-zero thickness and nothing else, DirectionXY needs three point and thickness pairs, and
 * every other value needs exactly two. The first failing check returns, so only one reason is
 * reported.
 */
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// Member thickness validator service
    /// </summary>
    public sealed class MemberThicknessValidatorService: IMemberThicknessValidatorService
    {
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="enumMapper">The enum mapper.</param>
        public MemberThicknessValidatorService(IEnumMapper enumMapper)
        {
            // IsNotNull returns its argument, so the check and the assignment happen together.
            this.enumMapper = enumMapper.IsNotNull(nameof(enumMapper));
        }

        /// <summary>
        /// Validates the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public ValidationData IsValid(ExcelMemberThickness value)
        {
            if (value == null)
            {
                // A missing thickness is an error, unlike the empty inputs of the other services
                // here, which pass.
                return new ValidationData(false, "It is required.");
            }

            // Any result that is neither Constant nor DirectionXY, whatever the mapper returns for
            // this text, falls into the two-point branch below.
            var distribution = enumMapper.StringToEnum<SurfaceDistributionVarying>(value.Distribution);

            // type is constant (uniform) - there is just on value, not a dictionary of values
            if (distribution == SurfaceDistributionVarying.Constant)
            {
                // A null thickness means the single number was missing or could not be parsed as a
                // length.
                if (value.ThicknessFirst.UnitsNetEquals(null))
                {
                    return new ValidationData(false, $"It has to be a number when type is '{value.Distribution}'.");
                }

                // A zero thickness is rejected here and in both other branches.
                if (value.ThicknessFirst.UnitsNetEquals(Length.Zero))
                {
                    return new ValidationData(false, "Zero is not allowed as a value.");
                }

                // Any second or third thickness or any point name means the cell held a point list
                // rather than one number, so the same 'has to be a number' message is reused.
                if (!value.ThicknessSecond.UnitsNetEquals(null) ||
                    !value.ThicknessThird.UnitsNetEquals(null) ||
                    !string.IsNullOrWhiteSpace(value.PointFirst) ||
                    !string.IsNullOrWhiteSpace(value.PointSecond) ||
                    !string.IsNullOrWhiteSpace(value.PointThird))
                {
                    return new ValidationData(false, $"It has to be a number when type is '{value.Distribution}'.");
                }
            }

            // varying from three points
            if (distribution == SurfaceDistributionVarying.DirectionXY)
            {
                // validate correct format
                if (string.IsNullOrWhiteSpace(value.PointFirst) ||
                    value.ThicknessFirst.UnitsNetEquals(null) ||
                    string.IsNullOrWhiteSpace(value.PointSecond) ||
                    value.ThicknessSecond.UnitsNetEquals(null) ||
                    string.IsNullOrWhiteSpace(value.PointThird) ||
                    value.ThicknessThird.UnitsNetEquals(null))
                {
                    // This format check runs before the zero check, so a null thickness is
                    // reported as a format error and is never compared with zero.
                    return new ValidationData(false, $"It has an incorrect format when type is '{value.Distribution}'. Example format: 'N1:100;N2:200;N3:300'.");
                }

                // zero check
                if (value.ThicknessFirst.UnitsNetEquals(Length.Zero) ||
                    value.ThicknessSecond.UnitsNetEquals(Length.Zero) ||
                    value.ThicknessThird.UnitsNetEquals(Length.Zero))
                {
                    // This runs only once all three thicknesses are present.
                    return new ValidationData(false, "It has an incorrect value. Zero is not allowed as value for any of the three points.");
                }
            }

            // any other than constant (uniform) - there is a dictionary of values in format 'N1:100;N2:200'
            if ((distribution != SurfaceDistributionVarying.DirectionXY) &&
                (distribution != SurfaceDistributionVarying.Constant))
            {
                // validate correct format
                if (string.IsNullOrWhiteSpace(value.PointFirst) ||
                    value.ThicknessFirst.UnitsNetEquals(null) ||
                    string.IsNullOrWhiteSpace(value.PointSecond) ||
                    value.ThicknessSecond.UnitsNetEquals(null))
                {
                    return new ValidationData(false, $"It has an incorrect format when type is '{value.Distribution}'. Expected format: 'N1:100;N2:200'.");
                }

                // A third pair is an error here: for example 'N1:100;N2:200;N3:300' with a varying
                // type other than DirectionXY fails with the two-point format message.
                if (!string.IsNullOrWhiteSpace(value.PointThird) || !value.ThicknessThird.UnitsNetEquals(null))
                {
                    return new ValidationData(false, $"It has an incorrect format when type is '{value.Distribution}'. Expected format: 'N1:100;N2:200'.");
                }

                // zero check
                if (value.ThicknessFirst.UnitsNetEquals(Length.Zero) ||
                    value.ThicknessSecond.UnitsNetEquals(Length.Zero))
                {
                    // Only the first two thicknesses exist at this point, so only those are
                    // compared with zero.
                    return new ValidationData(false, "It has an incorrect value. Zero is not allowed as value for any of the two points.");
                }
            }

            // Reached when the checks for the chosen distribution found no fault.
            return new ValidationData(true, null);
        }
    }
}
