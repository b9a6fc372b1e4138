/*
 * Declares the service that builds section information for importing a given object type from a
 * wrapper, with a list of validation results supplied by the caller.
 */
using System;
using System.Collections.Generic;

using GarveNor.FluentValidation;

using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Information
{
  public interface IAdvanceDesignSectionInformationService
  {
    SectionInformation GetSectionInformationForImport( IAdvanceDesignWrapper wrapper,
                                                       Type objectType,
                                                       List<ValidationResult> validationResults );
  }
}
