/*
 * Holds the B2C authority template whose {tenant} and {policy} placeholders ComposeAuthority
 * fills.
 */
namespace RaldaDor.AADB2C.Definitions
{
    class AzureIdentifiers
    {
        public static string BaseAuthority = "https://login.microsoftonline.com/tfp/{tenant}/{policy}/oauth2/v2.0/authorize";
    }
}
