/*
 * Base for analysis results tied to a load case or a load combination. Each result's name is built
 * from that source's name plus a suffix supplied by the subclass. The Id is derived from that name
 * on first read and then cached. Equality and hashing combine the source, the name and the Id.
 */
using System;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Helpers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Loads;

namespace ModelExchanger.AnalysisDataModel.Results
{
  public abstract class ResultAnalysisBase : IResultAnalysisObject, IEquatable<ResultAnalysisBase>
  {
    /// <summary>
    /// Combined with Name to derive each Id.
    /// </summary>
    private readonly Guid namespaceId = Guid.Parse("db58884f-bcac-46b4-9f74-2d70e8a541e9");
    private Guid id;
    protected abstract string NamePart { get; }
    public abstract AnalysisResultType TypeOfResult { get; }

    protected ResultAnalysisBase()
    {
    }

    /// <summary>
    /// When no combination is given, the load case must pass Guard; when no load case is given, the
    /// combination must.
    /// </summary>
    protected ResultAnalysisBase(StructuralLoadCase loadCase, StructuralLoadCombination loadCombination)
    {
      LoadCase = loadCombination == null ? Guard.IsNotNull(loadCase, nameof(loadCase)) : null;
      LoadCombination = loadCase == null ? Guard.IsNotNull(loadCombination, nameof(loadCombination)) : null;
    }


    /// <summary>
    /// Id
    /// </summary>
    public Guid Id
    {
      get
      {
        // Empty marks an Id not yet computed. Name is read only on that first access, and the
        // stored value is returned afterwards.
        if (id == Guid.Empty)
        {
          id = DeterministicGuidHelper.Create(namespaceId, Name);
        }

        return id;
      }
    }

    public StructuralLoadCase LoadCase
    {
      get;
      private set;
    }

    public StructuralLoadCombination LoadCombination
    {
      get;
      private set;
    }

    /// <summary>
    /// The combination's name takes precedence over the case's. For example, case "LC1" with
    /// NamePart "Stress" gives "LC1_Stress".
    /// </summary>
    public string Name => (LoadCombination == null ? LoadCase?.Name : LoadCombination?.Name) + "_" + NamePart;

    public bool Equals(ResultAnalysisBase other)
    {
      if (other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;
      return Equals(LoadCase, other.LoadCase) && Equals(LoadCombination, other.LoadCombination) && Name == other.Name && Equals(Id, other.Id);
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;
      if (ReferenceEquals(this, obj))
        return true;
      // This requires the same runtime type, so results of different subclasses never compare
      // equal here.
      if (obj.GetType() != this.GetType())
        return false;
      return Equals((ResultAnalysisBase)obj);
    }

    public override int GetHashCode()
    {
      var hashCode = LoadCase != null ? LoadCase.GetHashCode() : 0;
      hashCode = (hashCode * 397) ^ (LoadCombination != null ? LoadCombination.GetHashCode() : 0);
      hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
      // Reading Id here computes and caches it if needed.
      hashCode = (hashCode * 397) ^ (Id != Guid.Empty ? Id.GetHashCode() : 0);
      return hashCode;
    }
  }
}
