/*
 * Row of cell values. It needs at least one item, and each item's runtime type must be int, long,
 * string, Guid, DateTime, double, bool or an enum. Items keeps the caller's array rather than a
 * copy.
 */
using System;
using System.Linq;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.Client.Models.DataTable
{
    public sealed class BimPlusDataTableRow
    {
        public BimPlusDataTableRow(object[] items)
        {
            Guard.IsNotNull(items, nameof(items));
            Guard.HasAtLeastNElements(items, 1, nameof(items));
            var legalTypes = new[] {typeof(int), typeof(long), typeof(string), typeof(Guid), typeof(DateTime), typeof(double), typeof(bool)};
            foreach (var item in items)
            {
                Guard.IsNotNull(item, nameof(item));

                if (item == null)
                    continue;

                // Contains compares exact types, so 1.5f or a decimal throws ArgumentException
                // even though it could convert to double. A boxed int? with a value arrives as int
                // and passes.
                if (!legalTypes.Contains(item.GetType()) && !item.GetType().IsEnum)
                {
                    throw new ArgumentException($"Items contains a value with an invalid type {item.GetType()}");
                }
            }

            Items = items;
        }

        public object[] Items { get; }
    }
}
