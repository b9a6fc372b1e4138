/*
 * Splits a structural proxy element into itself followed by its vertex and face objects for
 * export, and on import rebuilds it by gathering the objects that name it. The Supports value ties
 * this class to the proxy-element case of SupportedManipulationsFor.
 */
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using GarveNor.IOC.Patterns;

namespace ModelExchanger.Excel.Conversion.Implementation.Manipulation
{
    public sealed class ExcelStructuralProxyElementManipulator : IExcelObjectManipulator, IServiceForEnum<SupportedManipulationsFor>
    {
        #region Implementation of TypeServiceFor.

        public SupportedManipulationsFor Supports { get; }
            = SupportedManipulationsFor.StructuralProxyElement;

        #endregion
        #region Implementation of IExcelObjectManipulator.

        /// <summary>
        /// The element comes first in the result, then all vertices, then all faces; a null or
        /// non-proxy input throws when Vertices is read.
        /// </summary>
        public IReadOnlyList<IExcelModuleObject> Explode(IExcelObject excelObject)
        {
            var proxyElement = excelObject as ExcelStructuralProxyElement;
            // Vertices and faces follow the element so implode can find them again by the element
            // name.
            return new IExcelModuleObject[] { proxyElement }
                .Concat(proxyElement.Vertices)
                .Concat(proxyElement.Faces)
                .ToArray();
        }

        public IExcelObject Implode(IExcelObject excelObject, IReadOnlyList<IExcelModuleObject> allObjects)
        {
            var proxyElement = excelObject as ExcelStructuralProxyElement;
            // Children are matched by element name and sorted by index, so their order in the rows
            // does not matter.
            proxyElement.Vertices = allObjects
                .Where(obj => (obj as ExcelStructuralProxyElementVertex)?.StructuralProxyElement == proxyElement.Name)
                .OfType<ExcelStructuralProxyElementVertex>()
                .OrderBy(vertex => vertex.Index).ToArray();
            // Both arrays are replaced, so children absent from allObjects are dropped and no
            // match gives an empty array; OrderBy keeps row order for equal indexes, and indexes
            // 2, 0, 1 become 0, 1, 2.
            proxyElement.Faces = allObjects
                .Where(obj => (obj as ExcelStructuralProxyElementFace)?.StructuralProxyElement == proxyElement.Name)
                .OfType<ExcelStructuralProxyElementFace>()
                .OrderBy(face => face.Index)
                .ToArray();
            return proxyElement;
        }

        #endregion
    }
}
