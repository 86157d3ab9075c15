// Stand-in for a Microsoft.Identity.Client 1.1 user: the B2C identifier of a user name under a policy.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.Identity.Client
{
    internal class Utente : IUser
    {
        public Utente(string nome, string policy, string tenant)
        {
            Nome = nome;
            // The object id is hashed from the lowercased name, not assigned by the directory.
            string oid = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(nome.ToLowerInvariant()))).ToString();
            Identifier = Base64Url(oid + "-" + policy.ToLowerInvariant()) + "." + Base64Url(tenant);
        }

        public string Nome { get; }
        public string Identifier { get; }

        internal static string Base64Url(string s)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
