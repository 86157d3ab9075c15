// Stand-in for the Microsoft.Identity.Client 1.1 user, result and prompt types.
namespace Microsoft.Identity.Client
{
    // a user signed in under one policy: Identifier = base64url(objectId-policy).base64url(tenant)
    public interface IUser
    {
        string Identifier { get; }
    }

    public class AuthenticationResult
    {
        internal AuthenticationResult(string accessToken) { AccessToken = accessToken; }
        public string AccessToken { get; }
    }

    public enum UIBehavior
    {
        SelectAccount
    }

    public class TokenCacheNotificationArgs
    {
    }
}
