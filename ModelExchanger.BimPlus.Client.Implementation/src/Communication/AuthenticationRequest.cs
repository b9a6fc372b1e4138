namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// Body of a sign-in with user name and password.
    /// </summary>
    internal sealed class AuthenticationRequest
    {
        public string UserId { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
    }
}
