namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// Body of a sign-in with a cross token.
    /// </summary>
    internal sealed class CrossAuthenticationRequest
    {
        public CrossAuthenticationRequest(string crossToken)
        {
            CrossToken = crossToken;
        }

        public string CrossToken { get; }
    }
}
