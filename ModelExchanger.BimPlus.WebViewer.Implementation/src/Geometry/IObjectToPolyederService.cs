/*
 * Contract for transforming BimPlus objects into a list of objects paired with polyeders.
 */
using System.Collections.Generic;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public interface IObjectToPolyederService
    {
        IReadOnlyList<BimPlusObjectWithPolyeder> Transform(IReadOnlyList<IBimPlusObject> objects);
    }
}
