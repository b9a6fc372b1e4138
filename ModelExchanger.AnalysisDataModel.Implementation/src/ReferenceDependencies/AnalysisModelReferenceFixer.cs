/*
 * Resolves the object references held by a batch of analysis objects against a lookup of
 * core-model objects. The public FixReferences first screens its input. For each structural
 * analysis object it then asks the reference dependency finder where that object points at other
 * structural objects. Each of those places goes to the single injected reference setter along with
 * the id lookup, and the setter writes the resolved object back. Items that are not structural
 * analysis objects are passed over.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ModelExchanger.AnalysisDataModel.Contracts;

    internal sealed class AnalysisModelReferenceFixer : IAnalysisModelReferenceFixer
    {
        private readonly IReferenceDependencyFinder referenceDependencyFinder;

        private readonly IReferenceSetter referenceSetter;

        /// <summary>
        /// Creates an instance of <see cref="AnalysisModelReferenceFixer"/>.
        /// </summary>
        public AnalysisModelReferenceFixer(
            IReferenceDependencyFinder referenceDependencyFinder,
            IReferenceSetter referenceSetter)
        {
            this.referenceDependencyFinder = referenceDependencyFinder;
            this.referenceSetter = referenceSetter;
        }

        public bool FixReferences(
            IReadOnlyCollection<IAnalysisObject> items,
            Func<Guid, IAnalysisObject> coreModelItemGetterFunc)
        {
            // A null lookup, a null collection or an empty one gives false and touches nothing;
            // otherwise every item is processed and true is returned, even when no item had any
            // references.
            if (coreModelItemGetterFunc == null || items?.Any() != true)
            {
                return false;
            }

            foreach (var item in items)
            {
                this.FixReferences(coreModelItemGetterFunc, item);
            }

            return true;
        }

        private void FixReferences(Func<Guid, IAnalysisObject> coreModelItemGetterFunc, IAnalysisObject item)
        {
            // The finder searches the object's runtime type, so references held in nested objects
            // and in collections are each handed to the setter.
            if (item is IStructuralAnalysisObject structuralAnalysisObject)
            {
                var listOfReferences = this.referenceDependencyFinder.GetReferenceInfoListFor(
                    structuralAnalysisObject);
                foreach (var referenceInfo in listOfReferences)
                {
                    this.referenceSetter.SetReferences(referenceInfo, coreModelItemGetterFunc);
                }
            }
        }
    }
}
