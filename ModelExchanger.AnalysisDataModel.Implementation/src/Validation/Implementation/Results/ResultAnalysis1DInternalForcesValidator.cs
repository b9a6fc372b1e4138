/*
 * Validates one-dimensional internal force results with FluentValidation rules. It requires a
 * non-negative Index, exactly one of LoadCase or LoadCombination, and exactly one of Member or
 * MemberRib. It also parses an optional CombinationKey into factor and load case terms, adding a
 * specific failure for each malformed term.
 */
using ModelExchanger.AnalysisDataModel.Results;
using FluentValidation;
using FluentValidation.Validators;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Results
{
  public sealed class ResultAnalysis1DInternalForcesValidator : AnalysisObjectValidator<ResultAnalysis1DInternalForces>
  {
    public ResultAnalysis1DInternalForcesValidator()
    {
      RuleFor(instance => instance.Index).GreaterThanOrEqualTo(0);
      // The two When rules for each pair enforce an exclusive choice: with neither value set, both
      // NotNull rules fail, and with both set, both Null rules fail.
      When(instance => instance.LoadCombination == null, () =>
          RuleFor(instance => instance.LoadCase).NotNull());
      When(instance => instance.LoadCombination != null, () =>
        RuleFor(instance => instance.LoadCase).Null());
      When(instance => instance.LoadCase == null, () =>
          RuleFor(instance => instance.LoadCombination).NotNull());
      When(instance => instance.LoadCase != null, () =>
        RuleFor(instance => instance.LoadCombination).Null());
      // Member and MemberRib follow the same exclusive-choice pattern as the load case pair above.
      When(instance => instance.MemberRib == null, () =>
          RuleFor(instance => instance.Member).NotNull());
      When(instance => instance.MemberRib != null, () =>
        RuleFor(instance => instance.Member).Null());
      When(instance => instance.Member == null, () =>
        RuleFor(instance => instance.MemberRib).NotNull());
      When(instance => instance.Member != null, () =>
        RuleFor(instance => instance.MemberRib).Null());
      // Null or whitespace keys are accepted. Otherwise "1.35*G+1.5*Q" splits into "1.35*G" and
      // "1.5*Q", and each of those splits into a factor and a name, such as ["1.35","G"].
      RuleFor(instance => instance.CombinationKey).Must((instance, value, context) =>
        {
          if (string.IsNullOrWhiteSpace(value))
            return true;
          var hasError = false;
          var parts = value.Split('+');
          // Parts are not short-circuited, so each malformed part gets its own failure before the
          // rule returns.
          foreach (var part in parts)
          {
            var key = part.Split('*');
            if (key.Length != 2)
            {
              context.AddFailure(new FluentValidation.Results.ValidationFailure("CombinationKey", $"Invalid combination key part '{part}': does not contain 2 values separated by '*'") { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
              hasError = true;
            }
            else
            {
              var factorDouble = 1.0;
              // TryParse uses the current culture, so the accepted decimal separator depends on
              // the running thread's culture.
              if (!double.TryParse(key[0], out factorDouble))
              {
                context.AddFailure(new FluentValidation.Results.ValidationFailure("CombinationKey", $"Invalid combination key part '{part}': first value '{key[0]}' could not be parsed as a number") { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
                hasError = true;
              }

              if (string.IsNullOrWhiteSpace(key[1]))
              {
                context.AddFailure(new FluentValidation.Results.ValidationFailure("CombinationKey", $"Invalid combination key part '{part}': no load case name provided in second value") { ErrorCode = "NotEmptyValidator" });
                hasError = true;
              }
            }
          }

          // The rule's result is false if any part added a failure.
          return !hasError;
        });
    }
  }
}
