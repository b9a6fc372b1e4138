using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using ModelExchanger.Excel.DataAccess.Models.Libraries;

namespace ModelExchanger.Excel.DataAccess.Implementation.Compatibility.Libraries
{
    /// <summary>
    /// Translates cross-section form codes between 1.0.6 numbering (the keys) and 1.0.5 numbering
    /// (the arrays of codes mapped to each key).
    /// </summary>
    [PublicAPI]
    public abstract class StructuralCrossSection_FormCode_BaseCompatibility : BaseExcelObjectPropertyCompatibility<ExcelStructuralCrossSection, int?>
    {
        public override string PropertyName => "FormCode";

        /// <summary>
        /// Only the first listed code is used when going down, so 1.0.6 code 17 becomes 118. Codes
        /// with no entry pass through unchanged.
        /// </summary>
        [CanBeNull]
        protected int? Getv105FormCode(int? v106FormCode)
        {
            if (v106FormCode != null && mappings.ContainsKey((int)v106FormCode))
                return mappings[(int)v106FormCode][0];
            return v106FormCode;
        }

        /// <summary>
        /// Null stays null. A matching key is returned when the code appears in its list, so 1.0.5
        /// code 113 becomes 16. A code found in no list becomes 0.
        /// </summary>
        [CanBeNull]
        protected int? Getv106FormCode([CanBeNull] int? v105FormCode)
        {
            if (v105FormCode == null)
                return null;
            foreach (var entry in mappings)
            {
                if (entry.Value.Contains((int)v105FormCode))
                    return entry.Key;
            }

            return 0;
        }

        private readonly Dictionary<int, int[]> mappings = new Dictionary<int, int[]>()
        {
            {1, new[] {1, 127, 128}}, // 1  Standard I / H type
            {2, new[] {2}}, // 2  Channel
            {3, new[] {3}}, // 3  L-Angle
            {4, new[] {4, 111}}, // 4  Tee
            {5, new[] {5, 112, 114, 117, 121, 122, 123}}, // 5  Pipe
            {6, new[] {6}}, // 6  Hollow Square
            {7, new[] {7}}, // 7  Solid Square
            {8, new[] {8}}, // 8  Rectangular Hollow
            {9, new[] {9}}, // 9  Solid Rectangular
            {10, new[] {10}}, // 10 Solid Oval
            {11, new[] {11}}, // 11 Double Angle
            {12, new[] {12}}, // 12 Double Channel
            {13, new[] {13}}, // 13 Cold form face lip Channel
            {14, new[] {101}}, // 14 Cold form UDL Channel
            {15, new[] {15}}, // 15 Cold form Z section
            {16, new[] {102, 113}}, // 16 Light Channel
            {17, new[] {118, 119, 120, 126}}, // 17 Light LipC section
            {18, new[] {115}}, // 18 Light Z section
            {19, new[] {19}}, // 19 Trapezoidal Cold form
            {20, new[] {129, 116, 124, 125}}, // 20 Corrugated Trapezoidal Cold form
            {21, new[] {21}}, // 21 General Open Polygon
            {22, new[] {22}}, // 22 General Closed Polygon
            {23, new[] {23}}, // 23 Circular Hollow
        };
    }
}
