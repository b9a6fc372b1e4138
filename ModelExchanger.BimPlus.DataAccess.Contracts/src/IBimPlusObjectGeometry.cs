namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System;
    using Infrastructure.Geometry;
    using Models;

    /// <summary>
    /// Non-generic form, so geometry for any object type can be called when the type is known only
    /// at run time.
    /// </summary>
    public interface IBimPlusObjectGeometry
    {
        /// <summary>Gets the Bim Plus Object's Geometry.</summary>
        /// <param name="bimPlusObject">The bim plus object.</param>
        /// <returns>A Polyeder.</returns>
        Polyeder GetGeometry(object bimPlusObject);

        /// <summary>Gets the concrete type of the IBimPlusObject this Geometry is for.</summary>
        Type BimPlusObjectType { get; }
    }

    /// <summary>
    /// Typed form; contravariance lets a geometry for a base object type serve its derived types.
    /// </summary>
    public interface IBimPlusObjectGeometry<in TBimPlusObject> : IBimPlusObjectGeometry
        where TBimPlusObject : IBimPlusObject
    {
        /// <summary>Gets the Bim Plus Object's Geometry.</summary>
        /// <param name="bimPlusObject">The bim plus object.</param>
        /// <returns>A Polyeder.</returns>
        Polyeder GetGeometry(TBimPlusObject bimPlusObject);
    }
}
