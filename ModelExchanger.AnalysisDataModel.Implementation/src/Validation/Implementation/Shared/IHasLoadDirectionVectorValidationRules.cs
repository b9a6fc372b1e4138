/*
 * Adds FluentValidation rules to any validator whose type carries a load direction, requiring all
 * three direction vector components when the direction is ActionDirection.Vector.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using System.Linq.Expressions;
using FluentValidation;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared
{
  public static class IHasLoadDirectionVectorValidationRules
  {
    public static void AddLoadDirectionVectorValidationRules<T, TValue>(this AbstractValidator<T> validator)
      where T : IHasLoadDirectionVector<TValue>
      where TValue : struct, IQuantity
    {
      // Each component has its own rule, so a vector direction with missing components reports one
      // failure per missing axis.
      validator.When(instance => instance.Direction == ActionDirection.Vector, () =>
        validator.RuleFor(instance => instance.DirectionVectorX).NotNull());
      validator.When(instance => instance.Direction == ActionDirection.Vector, () =>
        validator.RuleFor(instance => instance.DirectionVectorY).NotNull());
      validator.When(instance => instance.Direction == ActionDirection.Vector, () =>
        validator.RuleFor(instance => instance.DirectionVectorZ).NotNull());
    }
  }
}
