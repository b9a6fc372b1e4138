/*
 * Stores the function that turns a raw read value into the property's unit type, and applies it on
 * request.
 */
using System;
using GarveNor.CodeContracts;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations
{
    public sealed class AdvanceDesignObjectUnitPropertyConfiguration<TValue>
    {
        private Func<object, TValue> unitSet;

        public bool Configured { get; private set; }

        public AdvanceDesignObjectUnitPropertyConfiguration<TValue>
            HasUnit(Func<object, TValue> setUnitValue)
        {
            this.unitSet = Guard.IsNotNull(setUnitValue, "setUnitValue");
            this.Configured = true;
            return this;
        }

        /// <summary>
        /// HasUnit must run first; until then unitSet is null and invoking it throws a
        /// NullReferenceException.
        /// </summary>
        public TValue CreateUnitFromValue(object value)
        {
            return this.unitSet(value);
        }
    }
}
