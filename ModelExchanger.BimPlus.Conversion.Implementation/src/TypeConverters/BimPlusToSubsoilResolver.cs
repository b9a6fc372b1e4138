/*
 * Resolves a Subsoil for any IBimPlusHasSubsoil source and deduplicates the results across calls.
 * A mapped subsoil equal to one already seen is replaced by the cached instance, so equal subsoils
 * share one object until ClearCache empties the cache.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;

namespace ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters
{
    public class BimPlusToSubsoilResolver : IBimPlusToSubsoilResolver,
        IValueResolver<IBimPlusHasSubsoil, object, Subsoil>
    {
        public const string ResolutionContextKey = "BimPlusSubsoil";
        private readonly HashSet<Subsoil> subsoils = new HashSet<Subsoil>();

        public Subsoil Resolve(IBimPlusHasSubsoil source, object destination, Subsoil destMember, ResolutionContext context)
        {
            var parsed = context.Mapper.Map<Subsoil>(source);
            // A subsoil without a name counts as absent and is not cached.
            if(parsed.Name == null)
            {
                return null;
            }
            var subsoil = subsoils.SingleOrDefault(x => x.Equals(parsed));
            if (subsoil == null)
            {
                subsoils.Add(parsed);
                return parsed;
            }
            return subsoil;
        }

        public void ClearCache()
        {
            subsoils.Clear();
        }

        public int Count => subsoils.Count;
        /// <summary>
        /// Returns a snapshot array, so later additions to the cache do not change a list already
        /// handed out.
        /// </summary>
        public IReadOnlyList<Subsoil> Subsoils => subsoils.ToArray();
    }
}
