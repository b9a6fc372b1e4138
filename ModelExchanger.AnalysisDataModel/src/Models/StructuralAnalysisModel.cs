using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Interfaces.Models;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Models
{
    /// <summary>
    /// Represents a structural analysis model containing al model data which describes the structure of the geotechnical model.
    /// </summary>
    /// <seealso cref="ModelExchanger.AnalysisDataModel.Interfaces.Models.IAnalysisModel&lt;ModelExchanger.AnalysisDataModel.Interfaces.IStructuralAnalysisObject&gt;" />
    /// <seealso cref="System.Collections.Generic.IReadOnlyCollection&lt;ModelExchanger.AnalysisDataModel.Interfaces.IStructuralAnalysisObject&gt;" />
    public sealed class StructuralAnalysisModel : IAnalysisModel<IStructuralAnalysisObject>
    {
        /// <summary>
        /// Objects are keyed by type, then by a string key. Within one type the string keys are
        /// unique, so an object added twice under the same type and key is counted once. The same
        /// object under two keys counts twice.
        /// </summary>
        internal readonly Dictionary<Type, Dictionary<string, IStructuralAnalysisObject>> ObjectDictionary =
            new Dictionary<Type, Dictionary<string, IStructuralAnalysisObject>>();

        /// <summary>
        /// Subsoils are held in their own set. Enumeration and Count read only ObjectDictionary, so
        /// a subsoil adds to Count only if it is also stored there.
        /// </summary>
        internal readonly HashSet<Subsoil> SubSoilSet = new HashSet<Subsoil>();
        /// <summary>
        /// Reference metadata per object Id. It is not part of enumeration or Count.
        /// </summary>
        internal readonly Dictionary<Guid, HashSet<ReferenceMetadata>> ReferencesById = new Dictionary<Guid, HashSet<ReferenceMetadata>>();
        internal readonly Dictionary<Guid, IStructuralAnalysisObject> DictionaryById = new Dictionary<Guid, IStructuralAnalysisObject>();

        /// <summary>
        /// Gets the sub-soils of the analysis model.
        /// </summary>
        /// <value>
        /// The sub-soils.
        /// </value>
        public IReadOnlyCollection<Subsoil> SubSoils => SubSoilSet;

        /// <summary>
        /// Gets an enumerator which enumerates all structural analysis objects contained within the structural analysis model.
        /// </summary>
        /// <returns>The enumerator of structural analysis objects.</returns>
        public IEnumerator<IStructuralAnalysisObject> GetEnumerator()
        {
            // Yields the values only. The string keys are dropped, and the order between type
            // groups is not guaranteed.
            return ObjectDictionary.SelectMany(o => o.Value).Select(o => o.Value).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Gets the number of structural analysis objects contained within the structural analysis model.
        /// </summary>
        /// <value>
        /// The count of structural analysis objects.
        /// </value>
        public int Count => ObjectDictionary.SelectMany(x => x.Value).Count();
    }
}
