/*
 * Converts between a semicolon-separated string of node names and a list of point connections,
 * resolving each name through a lookup supplied by the caller.
 */
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.Helpers
{
    public static class ExcelNodesHelper
    {
        public static IReadOnlyList<StructuralPointConnection> GetNodesToCore(string excelNodes,
            System.Func<string, StructuralPointConnection> getter)
        {
            if (string.IsNullOrWhiteSpace(excelNodes) || getter is null)
            {
                return new List<StructuralPointConnection>();
            }

            // All spaces are removed before splitting, so "N1; N2" yields "N1" and "N2", and
            // spaces inside a name are removed too; an empty segment, as from a trailing ";",
            // reaches the getter as "".
            var nodes = excelNodes.Replace(" ", "");
            var splittedNodes = nodes.Split(';');
            if (!splittedNodes.Any())
            {
                return new List<StructuralPointConnection>();
            }

            return splittedNodes.Select(getter).ToList();
        }
        
        public static string GetNodesToExcel(IReadOnlyList<StructuralPointConnection> coreNodes)
        {
            // Joins with "; ", which the space removal in GetNodesToCore undoes when the string is
            // read back.
            return coreNodes is null || !coreNodes.Any() ? "" : string.Join("; ", coreNodes.Select(node => node.Name));
        }
    }
}
