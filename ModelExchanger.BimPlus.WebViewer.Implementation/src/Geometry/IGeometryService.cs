/*
 * Contract for building GeometryData from a read-only list of BimPlus objects.
 */
using System.Collections.Generic;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Models.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public interface IGeometryService
    {
        GeometryData Create(IReadOnlyList<IBimPlusObject> objects);
    }
}
