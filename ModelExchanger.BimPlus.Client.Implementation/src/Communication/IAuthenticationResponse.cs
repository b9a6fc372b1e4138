/*
 * Read-only contract exposing an access token string and an ExpiresIn value as a long.
 */
namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    internal interface IAuthenticationResponse
    {
        string AccessToken { get; }
        long ExpiresIn {get;}
    }
}
