/*
 * Looks up the referenced object by the id held in FieldValue, using the supplied getter, and
 * writes the result to the property on Parent.
 */
using System;
using GarveNor;
using GarveNor.CodeContracts;

namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
  internal sealed class SingleReferenceSetter : IReferenceSetter
  {
    public void SetReferences(ReferenceInfo referenceInfo, Func<Guid, IAnalysisObject> coreModelItemGetterFunc)
    {
      Guard.IsNotNull(referenceInfo, "referenceInfo");
      Guard.IsNotNull(coreModelItemGetterFunc, "coreModelItemGetterFunc");
      // The cast throws InvalidCastException if FieldValue does not implement IHasId. Whatever the
      // getter returns, null included, is assigned.
      IAnalysisObject value = coreModelItemGetterFunc(((IHasId)referenceInfo.FieldValue).Id);
      referenceInfo.PropertyInfo.SetValue(referenceInfo.Parent, value);
    }
  }
}
