/*
 * Validation message stating that a named property was not present.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Validators.Messages
{
    using GarveNor.Validation.Messages;
    using System.Collections.Generic;

    public sealed class MissingPropertyMessage : ValidationMessageBase
    {
        /// <summary>
        /// Reports under the validator name MissingColumnValidator and carries the property name
        /// under the key PropertyName.
        /// </summary>
        public MissingPropertyMessage(string propertyName)
            : base(
                  propertyName,
                  $"The property '{propertyName}' was not present.",
                  "MissingColumnValidator",
                  new Dictionary<string, object> { { "PropertyName", propertyName } })
        { }
    }
}
