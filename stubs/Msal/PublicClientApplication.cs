// Stand-in for the Microsoft.Identity.Client 1.1 public client of a B2C tenant, signing users in
// locally: the interactive calls ask for a user in FormAccesso (no sign-in service is reached),
// tokens are issued and cached per user and policy, the silent calls give the cached token
// (renewed once expired) or ask for interaction.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Microsoft.Identity.Client
{
    public class PublicClientApplication
    {
        static readonly TimeSpan durata = TimeSpan.FromHours(1);
        readonly string clientId;
        readonly TokenCache cache;

        /// <summary>
        /// The authority argument is ignored and each acquire call parses its own, unlike MSAL,
        /// which keeps this one as the application's default authority.
        /// </summary>
        public PublicClientApplication(string clientId, string authority, TokenCache userTokenCache)
        {
            this.clientId = clientId;
            cache = userTokenCache;
        }

        public IEnumerable<IUser> Users => cache.Accedi(v => v.Where(e => e.ClientId == clientId).Select(e => (IUser)e.Utente).ToList());

        /// <summary>
        /// The scopes, behavior, extra query parameters and extra scopes are ignored, unlike MSAL,
        /// which sends them to the service with the sign-in request.
        /// </summary>
        public Task<AuthenticationResult> AcquireTokenAsync(string[] scopes, IUser user, UIBehavior behavior, string extraQueryParameters, IEnumerable<string> extraScopesToConsent, string authority)
        {
            TaskCompletionSource<AuthenticationResult> tcs = new TaskCompletionSource<AuthenticationResult>();
            Thread t = new Thread(() =>
            {
                try { tcs.SetResult(Interattivo(user as Utente, authority)); }
                catch (Exception ex) { tcs.SetException(ex); }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            return tcs.Task;
        }

        public async Task<AuthenticationResult> AcquireTokenSilentAsync(string[] scopes, IUser user, string authority, bool forceRefresh)
        {
            if (user == null)
                throw new MsalUiRequiredException("user_null", "No user is signed in: interaction is required.");
            string policy = Autorita(authority)[1];
            return cache.Accedi(v =>
            {
                TokenCache.Voce voce = v.Find(e => e.ClientId == clientId && e.Utente.Identifier == user.Identifier && string.Equals(e.Policy, policy, StringComparison.OrdinalIgnoreCase));
                if (voce == null)
                    throw new MsalUiRequiredException("no_tokens_found", "No token of the user for policy " + policy + ": interaction is required.");
                if (forceRefresh || voce.Scadenza <= DateTime.UtcNow)
                {
                    voce.Token = NuovoToken();
                    voce.Scadenza = DateTime.UtcNow + durata;
                }
                return new AuthenticationResult(voce.Token);
            });
        }

        public void Remove(IUser user)
        {
            cache.Accedi(v => v.RemoveAll(e => e.ClientId == clientId && e.Utente.Identifier == user.Identifier));
        }

        AuthenticationResult Interattivo(Utente user, string authority)
        {
            string[] a = Autorita(authority);
            string nome;
            DialogResult r;
            using (FormAccesso f = new FormAccesso(a[1], user?.Nome))
            {
                r = f.ShowDialog();
                nome = f.Nome;
            }
            if (r == DialogResult.Retry)
                throw new MsalServiceException("access_denied", "AADB2C90118: The user has forgotten their password.");
            if (r != DialogResult.OK)
                throw new MsalServiceException("authentication_canceled", "User canceled authentication.");
            Utente u = new Utente(nome, a[1], a[0]);
            return cache.Accedi(v =>
            {
                v.RemoveAll(e => e.ClientId == clientId && e.Utente.Identifier == u.Identifier);
                TokenCache.Voce voce = new TokenCache.Voce { ClientId = clientId, Nome = nome, Policy = a[1], Utente = u, Token = NuovoToken(), Scadenza = DateTime.UtcNow + durata };
                v.Add(voce);
                return new AuthenticationResult(voce.Token);
            });
        }

        // tenant and policy of an authority .../tfp/{tenant}/{policy}/...
        static string[] Autorita(string authority)
        {
            string[] s = Uri.TryCreate(authority, UriKind.Absolute, out Uri uri) ? uri.AbsolutePath.Trim('/').Split('/') : new string[0];
            int i = Array.IndexOf(s, "tfp");
            if (i < 0 || i + 2 >= s.Length || s[i + 1] == "" || s[i + 2] == "")
                throw new MsalClientException("invalid_authority", "The authority is not a B2C one (.../tfp/tenant/policy/...): " + authority);
            return new[] { s[i + 1], s[i + 2] };
        }

        /// <summary>
        /// Gives 32 random bytes in base64url, not a signed token issued by the service as in MSAL.
        /// </summary>
        static string NuovoToken()
        {
            byte[] b = new byte[32];
            using (RandomNumberGenerator g = RandomNumberGenerator.Create())
                g.GetBytes(b);
            return Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
