namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// A cross-token sign-in answers with the same token fields as a password sign-in.
    /// </summary>
    internal sealed class CrossAuthenticationResponse : AuthenticationResponse
    {
    }
}
