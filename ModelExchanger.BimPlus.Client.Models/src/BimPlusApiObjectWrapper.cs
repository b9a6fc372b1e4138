namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// required for storing serializable data for json communication across framework boundaries(netstandard2.0 /netframework4.8)
    /// </summary>
    public class BimPlusApiObjectWrapper
    {
        /// <summary>
        /// errorMessage defaults to empty, so a null object with no message yields no error text.
        /// </summary>
        public BimPlusApiObjectWrapper(BimPlusApiObject bimPlusApiObject, string errorMessage = "")
        {
            BimPlusApiObject = bimPlusApiObject;
            // A present object always clears the message, so callers can treat an empty
            // ErrorMessage as success; the supplied text is kept only when the object is null.
            ErrorMessage = bimPlusApiObject == null ? errorMessage : string.Empty;
        }

        public BimPlusApiObject BimPlusApiObject { get; set; }

        public string ErrorMessage { get; set; }
    }
}
