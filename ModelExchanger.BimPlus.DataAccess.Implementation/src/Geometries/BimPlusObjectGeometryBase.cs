using System;
using JetBrains.Annotations;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    /// <summary>
    ///     Base class of object providing convenience functions for working with object's geometry.
    /// </summary>
    /// <typeparam name="TBimPlusObject">The type of the bim plus object.</typeparam>
    /// <seealso cref="IBimPlusObjectGeometry{TBimPlusObject}" />
    [PublicAPI]
    public abstract class BimPlusObjectGeometryBase<TBimPlusObject> : IBimPlusObjectGeometry<TBimPlusObject>
        where TBimPlusObject : class, IBimPlusObject
    {
        /// <summary>
        ///     Gets the geometry.
        /// </summary>
        /// <param name="bimPlusObject">The BIM plus object.</param>
        /// <returns>
        ///     Geometry.
        /// </returns>
        public abstract Infrastructure.Geometry.Polyeder GetGeometry(TBimPlusObject bimPlusObject);

        /// <summary>
        ///     Creates geometry of BIM+ object representing geometry as Infrastructure.
        /// </summary>
        /// <param name="bimPlusObject">BIM+ object to create Infrastructure geometry.</param>
        /// <returns>
        ///     Infrastructure geometry.
        /// </returns>
        public Infrastructure.Geometry.Polyeder GetGeometry([NotNull] object bimPlusObject)
        {
            // The untyped overload lets callers holding only an object reach the typed override.
            // The null and type checks run before the cast so a mismatch fails with the argument
            // name.
            bimPlusObject.IsNotNull(nameof(bimPlusObject));
            bimPlusObject.IsOfType<TBimPlusObject>(nameof(bimPlusObject));

            // The cast cannot fail here because the type was checked just above.
            return GetGeometry((TBimPlusObject)bimPlusObject);
        }

        /// <summary>
        ///     Gets the BIM+ object type (geometry for which is being processed).
        /// </summary>
        /// <value>
        ///     The type of the BIM+ object.
        /// </value>
        public Type BimPlusObjectType => typeof(TBimPlusObject);
    }
}
