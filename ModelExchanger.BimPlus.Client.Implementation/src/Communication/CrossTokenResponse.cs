namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// A cross token that another application can sign in with.
    /// </summary>
    internal sealed class CrossTokenResponse
    {
        public string CrossToken { get; set; }
    }
}
