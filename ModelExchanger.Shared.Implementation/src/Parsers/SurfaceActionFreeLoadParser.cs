/*
 * Turns text such as "C1:2.5; C3:-1" into node-number and pressure pairs in kN/m², one entry per
 * semicolon-separated piece, kept in input order. ReadSurfaceFreeLoad splits the text and passes
 * each piece to ReadOneItemSurfaceFreeLoad. That method needs exactly one colon, a node token that
 * ReadPointIndex can read and a number. Any piece that fails a check becomes a null entry instead
 * of being dropped.
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using UnitsNet;

namespace ModelExchanger.Shared.Implementation.Parsers
{
    /// <summary>
    /// Surface action free load parser.
    /// </summary>
    public class SurfaceActionFreeLoadParser : ParserBase
    {
        #region Protected Properties

        /// <summary>
        /// Gets node preposition.
        /// </summary>
        protected string NodePreposition => "C";

        #endregion
        /// <summary>
        /// Parse the surface free load.
        /// </summary>
        /// <param name="freeLoad">Load to be parsed.</param>
        /// <returns>Parsed items.</returns>
        public IEnumerable<KeyValuePair<int, Pressure>?> ReadSurfaceFreeLoad(string freeLoad)
        {
            Guard.IsNotNull(freeLoad, nameof(freeLoad));

            // All spaces are removed before the split, so "C1:2.5; C3:-1" gives "C1:2.5" and
            // "C3:-1". A trailing semicolon leaves an empty last piece, which comes back as null.
            string [] loads = freeLoad.Replace(" ", string.Empty).Split(';');

            IList<KeyValuePair<int, Pressure>?> items = new List<KeyValuePair<int, Pressure>?>();
            foreach (string strLoad in loads)
            {
                items.Add(this.ReadOneItemSurfaceFreeLoad(strLoad));
            }

            return items;
        }

        /// <summary>
        /// Parse the single surface free load item.
        /// </summary>
        /// <param name="source">Data to be parsed.</param>
        /// <returns>Parsed item.</returns>
        public KeyValuePair<int, Pressure>? ReadOneItemSurfaceFreeLoad(string source)
        {
            string[] param = source.Split(':');
            // "C1:2:3" splits into three parts and is rejected, as is a piece with no colon.
            if (param.Length != 2)
            {
                return null;
            }

            int index = this.ReadPointIndex(param[0]);
            if (index < 0)
            {
                return null;
            }

            // The value is parsed here only to reject non-numeric text, because the base helper
            // would turn such text into a zero pressure.
            if (!param[1].ParseDoubleAsInvariant().HasValue)
            {
                return null;
            }

            return new KeyValuePair<int, Pressure>(index, this.ParseStringToKilonewtonPerSquareMeter(param[1]));
        }

        private int ReadPointIndex(string sourceString)
        {
            const int defaultValue = -1;
            // The check is case-sensitive, so "c1" is rejected. The first "C" is removed, so "C12"
            // gives 12. A missing "C" or a non-integer rest returns -1, and the caller rejects
            // that and any other negative index.
            if (!sourceString.Contains(this.NodePreposition))
            {
                return defaultValue;
            }

            var index = sourceString.IndexOf(this.NodePreposition);
            var helpstring = index < 0 ? sourceString : sourceString.Remove(index, this.NodePreposition.Length);

            int? value = helpstring.ParseIntAsInvariant();
            return value ?? defaultValue;
        }
    }
}
