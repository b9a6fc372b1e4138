/*
 * Looks up the geometry handler registered for an object type. The constructor indexes the
 * supplied handlers by their BimPlusObjectType and throws if two share a type. Both GetDrawing
 * overloads return null for an unregistered type. The generic overload casts the result and throws
 * if the registered handler lacks the typed interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    public sealed class DrawingFactory
        : IDrawingFactory
    {
        private readonly Dictionary<Type, IBimPlusObjectGeometry> geometries;

        public DrawingFactory(IEnumerable<IBimPlusObjectGeometry> geometries)
        {
            geometries.IsNotNull(nameof(geometries));

            this.geometries = geometries.ToDictionary(x => x.BimPlusObjectType);
        }

        public IBimPlusObjectGeometry<TBimPlusObject> GetDrawing<TBimPlusObject>()
            where TBimPlusObject : IBimPlusObject
        {
            return (IBimPlusObjectGeometry<TBimPlusObject>) GetDrawing(typeof(TBimPlusObject));
        }

        public IBimPlusObjectGeometry GetDrawing(Type bimPlusObjectType)
        {
            if (!geometries.ContainsKey(bimPlusObjectType))
            {
                return null;
            }

            return geometries[bimPlusObjectType];
        }
    }
}
