/*
 * Carries validation results on an exception by storing the array in Data under a fixed key.
 * ValidationResults reads it back and yields null if that entry is not a ValidationResult array.
 */
using GarveNor.FluentValidation;

namespace GarveNor.Exceptions
{
  public sealed class ValidationException : ModelExchangerException
  {
    private const string ValidationResultsKey = "ValidationResults";

    public ValidationException(string message, params ValidationResult[] results) : base(message)
    {
      if (this.Data.Contains(ValidationResultsKey))
      {
        this.Data[ValidationResultsKey] = results;
      }
      else
      {
        this.Data.Add(ValidationResultsKey, results);
      }
    }

    public ValidationResult[] ValidationResults => this.Data[ValidationResultsKey] as ValidationResult[];
  }
}
