using GarveNor.Validation.Messages;
using System.Collections.Generic;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Services.Retrievers.Infrastructure
{
    /// <summary>
    /// Represents validation message for retrieving <see cref="AdvanceDesignModuleObject"/> objects from <see cref="AdvanceDesignModel"/>.
    /// </summary>
    public sealed class RetrievingObjectErrorMessage : ValidationMessageBase
    {
        /// <summary>
        /// Creates new instance of <see cref="RetrievingObjectErrorMessage"/>.
        /// </summary>
        /// <param name="fieldName">The name of field for <see cref="AdvanceDesignModuleObject"/>, to which validation message applies.</param>
        /// <param name="errorMessage">The validation message.</param>
        public RetrievingObjectErrorMessage(string fieldName, string errorMessage)
            : base(fieldName, errorMessage, string.Empty, new Dictionary<string, object>())
        {

        }
    }
}
