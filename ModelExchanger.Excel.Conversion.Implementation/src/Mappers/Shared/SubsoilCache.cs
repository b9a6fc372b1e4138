/*
 * Turns Excel subsoil columns into Subsoil objects and keeps one shared instance per distinct
 * subsoil. A new subsoil is parsed and then looked up with Subsoil.Equals. An equal cached entry
 * is returned in its place; otherwise the new one is stored and returned. The cache lives until
 * ClearCache, and Count and Subsoils expose it.
 */
using GarveNor.CodeContracts;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared
{
    public sealed class SubsoilCache : ISubsoilCache
    {
        public Subsoil GetSubsoilFromExcel(IExcelHasSubsoil excel)
        {
            // A row without a subsoil name counts as having no subsoil; the name is checked before
            // parsing, so such a row needs no stiffness values.
            if (excel.SubsoilName == null)
            {
                return null;
            }

            Subsoil parsed = MapExcelToSubsoil(excel);
            if (parsed.Name == null)
            {
                return null;
            }

            // Only subsoils with no equal entry are added, so at most one cached entry matches.
            // The scan is linear in the cache size.
            Subsoil found = subsoils.SingleOrDefault(subsoil => subsoil.Equals(parsed));
            if (found == null)
            {
                subsoils.Add(parsed);
            }

            return found ?? parsed;
        }

        private Subsoil MapExcelToSubsoil(IExcelHasSubsoil excel)
        {
            // C1X, C1Y, stiffness, C2X and C2Y must all be set, as each is passed through
            // Guard.IsNotNull before .Value; C1Z and Description are copied as they are, possibly
            // null.
            return new Subsoil(excel.SubsoilName, 
                               Guard.IsNotNull(excel.SubsoilC1X, nameof(excel.SubsoilC1X)).Value, 
                               Guard.IsNotNull(excel.SubsoilC1Y, nameof(excel.SubsoilC1Y)).Value, 
                               Guard.IsNotNull(excel.SubsoilStiffness, nameof(excel.SubsoilStiffness)).Value, 
                               Guard.IsNotNull(excel.SubsoilC2X, nameof(excel.SubsoilC2X)).Value, 
                               Guard.IsNotNull(excel.SubsoilC2Y, nameof(excel.SubsoilC2Y)).Value)
                       {
                           C1Z = excel.SubsoilC1Z,
                           Description = excel.SubsoilDescription
                       };
        }

        public int Count => subsoils.Count;

        /// <summary>
        /// After clearing, rows equal to earlier ones get new instances rather than the ones
        /// returned before.
        /// </summary>
        public void ClearCache()
        {
            subsoils.Clear();
        }

        public IReadOnlyList<Subsoil> Subsoils => subsoils;

        private readonly List<Subsoil> subsoils = new List<Subsoil>();
    }
}
