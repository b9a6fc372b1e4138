using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations
{
    /// <summary>
    /// The <see cref="IAdvanceDesignObjectArrayPropertyConfiguration"/> implementation.
    /// </summary>
    /// <seealso cref="IAdvanceDesignObjectArrayPropertyConfiguration"/>
    public sealed class AdvanceDesignObjectArrayPropertyConfiguration : IAdvanceDesignObjectArrayPropertyConfiguration
    {
        /// <summary>
        /// Defaults to 0, so without configuration the array reaches up to the last index.
        /// </summary>
        private int positionsAfterArray = 0;

        /// <summary>
        /// Gets the positions after array.
        /// </summary>
        /// <value>
        /// The positions after array.
        /// </value>
        public int PositionsAfterArray => positionsAfterArray;

        /// <summary>
        /// Configures a <see cref="IAdvanceDesignObjectArrayPropertyConfiguration"/> to have
        /// <paramref name="positions"/> positions after the last defined position of the array if one is defined,
        /// otherwise after the it's starting <see cref="IAdvanceDesignObjectPropertyConfiguration.PositionFromEnd"/>.
        /// </summary>
        /// <param name="positions">The positions.</param>
        /// <returns>A fluent interface for <see cref="IAdvanceDesignObjectArrayPropertyConfiguration"/>.</returns>
        public AdvanceDesignObjectArrayPropertyConfiguration HasPositionsAfterArray(int positions)
        {
            // The value is not checked; a value larger than the row lets the array range come out
            // empty.
            positionsAfterArray = positions;

            return this;
        }
    }
}
