/*
 * Models a proxy element as a mesh of vertex and face arrays, with color, material and layer names
 * as text.
 */
using ModelExchanger.Excel.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralProxyElement
        : ExcelObjectBase
    {
        /// <summary>
        /// Both arrays are null until assigned.
        /// </summary>
        public ExcelStructuralProxyElementVertex[] Vertices { get; set; }

        public ExcelStructuralProxyElementFace[] Faces { get; set; }

        public string Color { get; set; }

        public string Material { get; set; }

        public string Layer { get; set; }
    }
}
