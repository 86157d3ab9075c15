// Stand-in for the Microsoft.Identity.Client 1.1 token cache: the tokens issued, one per client,
// user and policy, kept in memory; the notifications run around every access.
using System;
using System.Collections.Generic;

namespace Microsoft.Identity.Client
{
    public class TokenCache
    {
        public delegate void TokenCacheNotification(TokenCacheNotificationArgs args);

        TokenCacheNotification prima, dopo;
        readonly List<Voce> voci = new List<Voce>();

        internal class Voce
        {
            public string ClientId, Nome, Policy, Token;
            public Utente Utente;
            public DateTime Scadenza;
        }

        public void SetBeforeAccess(TokenCacheNotification beforeAccess) { prima = beforeAccess; }
        public void SetAfterAccess(TokenCacheNotification afterAccess) { dopo = afterAccess; }

        internal T Accedi<T>(Func<List<Voce>, T> f)
        {
            lock (voci)
            {
                prima?.Invoke(new TokenCacheNotificationArgs());
                try { return f(voci); }
                finally { dopo?.Invoke(new TokenCacheNotificationArgs()); }
            }
        }
    }
}
