/*
 * Maps nullable indices through a caller-given function and passes null through unchanged.
 */
using System;
using GarveNor.CodeContracts;

namespace GarveNor.Converters
{
    public class EdgeIndexConverter
    {
        private readonly Func<int, int> _strategy;
        public int InvalidValue { get; }

        public EdgeIndexConverter(Func<int, int> strategy, int invalidValue = -1)
        {
            _strategy = Guard.IsNotNull(strategy, nameof(strategy));
            InvalidValue = invalidValue;
        }

        public int? Convert(int? source)
        {
            // Null stays null; otherwise the value goes to the strategy, e.g. 3 with x => x - 1
            // yields 2.
            return !source.HasValue ? (int?)null : _strategy(source ?? InvalidValue);
        }
    }
}
