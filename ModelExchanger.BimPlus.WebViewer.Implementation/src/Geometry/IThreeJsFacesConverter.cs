/*
 * Contract for flattening a list of polyeder faces into one int array.
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public interface IThreeJsFacesConverter
    {
        int[] Convert(IReadOnlyList<Face> polyederFaces);
    }
}
