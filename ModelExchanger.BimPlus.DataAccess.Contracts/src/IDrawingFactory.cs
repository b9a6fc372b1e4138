namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System;
    using Models;

    public interface IDrawingFactory
    {
        /// <summary>
        /// Typed lookup of the geometry that draws objects of this type.
        /// </summary>
        IBimPlusObjectGeometry<TBimPlusObject> GetDrawing<TBimPlusObject>()
            where TBimPlusObject : IBimPlusObject;

        /// <summary>Gets a specific Drawing for the specified bimPlusObjectType.</summary>
        /// <param name="bimPlusObjectType">Type of the Bim Plus Object Type.</param>
        IBimPlusObjectGeometry GetDrawing(Type bimPlusObjectType);
    }
}
