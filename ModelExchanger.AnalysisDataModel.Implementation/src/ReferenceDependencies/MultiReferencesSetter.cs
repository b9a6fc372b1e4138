/*
 * Replaces a collection of references held in a property with the matching objects from a core
 * model. The current collection is read from the parent object, and each element's Id is resolved
 * through the lookup. The results are rebuilt into an array typed by the property's generic
 * argument and written back to the same property.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using GarveNor.CodeContracts;
    using GarveNor.Extensions;

    using ModelExchanger.AnalysisDataModel.Contracts;

    internal sealed class MultiReferencesSetter : IReferenceSetter
    {
        public void SetReferences(ReferenceInfo referenceInfo, Func<Guid, IAnalysisObject> coreModelItemGetterFunc)
        {
            Guard.IsNotNull(referenceInfo, nameof(referenceInfo));
            Guard.IsNotNull(coreModelItemGetterFunc, nameof(coreModelItemGetterFunc));
            Guard.IsAssignableTo<IEnumerable<IAnalysisObject>>(referenceInfo.Type, nameof(referenceInfo.Type));

            // The first generic argument is taken as the element type, so a property typed
            // IReadOnlyList<T> gives T; the declared type has to be a constructed generic type for
            // this to work.
            var itemType = referenceInfo.Type.GenericTypeArguments[0];

            var analysisObjectCollection = (IReadOnlyList<IAnalysisObject>)referenceInfo.PropertyInfo
                .GetValue(referenceInfo.Parent);

            var collection = analysisObjectCollection.Select(
                    analysisObject => coreModelItemGetterFunc(analysisObject.Id))
                .Select(fixedAnalysisObject => (object)itemType.Cast(fixedAnalysisObject));

            // Cast and ToArray are closed over the element type at run time so the written value
            // is a typed T[] rather than object[]; a property holding three items ends up with a
            // new three-element array in the same order.
            var castMethodInfo = typeof(Enumerable).GetMethod("Cast", BindingFlags.Public | BindingFlags.Static);

            var castedCollection = castMethodInfo.MakeGenericMethod(new[] { itemType })
                .Invoke(null, new object[] { collection });

            var result = typeof(Enumerable).GetMethod("ToArray", BindingFlags.Public | BindingFlags.Static)
                .MakeGenericMethod(new[] { itemType }).Invoke(null, new[] { castedCollection });
            referenceInfo.PropertyInfo.SetValue(referenceInfo.Parent, result);
        }
    }
}
