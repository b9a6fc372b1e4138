/*
 * Pairs a list of module objects with a list of validation results. Both lists pass through
 * Guard.IsNotNull in the constructor and are then exposed as read-only properties that have no
 * setters.
 */
using System.Collections.Generic;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;
using UnitsNet;
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models
{
  public sealed class AdvanceDesignModel
  {
    public IReadOnlyList<IAdvanceDesignModuleObject> Objects { get; }
    public IReadOnlyList<ValidationResult> ValidationResults { get; }

    public AdvanceDesignModel(IReadOnlyList<IAdvanceDesignModuleObject> objects, IReadOnlyList<ValidationResult> validationResults)
    {
      Objects = Guard.IsNotNull(objects, nameof(objects));
      ValidationResults = Guard.IsNotNull(validationResults, nameof(validationResults));
    }
  }
}
