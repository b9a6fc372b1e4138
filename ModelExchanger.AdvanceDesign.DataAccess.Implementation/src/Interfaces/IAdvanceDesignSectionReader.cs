/*
 * Declares a reader that produces an AdvanceDesignModel from a wrapper for a given object type.
 */
using System;

using ModelExchanger.AdvanceDesign.DataAccess.Models;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces
{
  public interface IAdvanceDesignSectionReader
  {
    AdvanceDesignModel Read( IAdvanceDesignWrapper wrapper,
                             Type objectType );
  }
}
