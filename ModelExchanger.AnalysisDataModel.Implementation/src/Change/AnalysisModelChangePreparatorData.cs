/*
 * Holds an analysis model and a list of ids; both start empty, so callers can add to them without
 * null checks.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Implementation.Change
{
  public class AnalysisModelChangePreparatorData
  {
    public AnalysisModel Model { get; set; } = new AnalysisModel();

    public IList<Guid> AdmIdsForProccesed { get; set; } = new List<Guid>();
  }
}
