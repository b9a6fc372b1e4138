namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// Sign-in with a cross token handed over by another application instead of a password.
    /// </summary>
    public class BimPlusApiCrossTokenConnectionInfo
    {
        public string APIUrl { get; set; }

        public string CrossToken { get; set; }

        public string TeamSlug { get; set; }
    }
}
