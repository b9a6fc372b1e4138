/*
 * Sends a reference assignment to one of two injected setters: references without an Index go to
 * the single-reference setter, and indexed ones go to the list setter. Nothing happens when the
 * field value is null or the property cannot be written, so those references are skipped silently.
 */
using System;
using GarveNor;
using GarveNor.CodeContracts;

namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
  internal sealed class ReferenceSetterStrategy : IReferenceSetter
  {
    private readonly IReferenceSetter singleReferenceSetter;

    private readonly IReferenceSetter referenceListSetter;

    public ReferenceSetterStrategy(IReferenceSetter singleReferenceSetter, IReferenceSetter referenceListSetter)
    {
      this.singleReferenceSetter = singleReferenceSetter;
      this.referenceListSetter = referenceListSetter;
    }

    public void SetReferences(ReferenceInfo referenceInfo, Func<Guid, IAnalysisObject> coreModelItemGetterFunc)
    {
      Guard.IsNotNull(referenceInfo, "referenceInfo");
      Guard.IsNotNull(coreModelItemGetterFunc, "coreModelItemGetterFunc");
      // Because CanWrite is checked here, neither setter needs to check it again when called
      // through this class.
      if (referenceInfo.FieldValue != null && referenceInfo.PropertyInfo.CanWrite)
      {
        if (!referenceInfo.Index.HasValue)
        {
          singleReferenceSetter.SetReferences(referenceInfo, coreModelItemGetterFunc);
        }
        else
        {
          referenceListSetter.SetReferences(referenceInfo, coreModelItemGetterFunc);
        }
      }
    }
  }
}
