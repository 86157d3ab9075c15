/*
 * Sample console program for the sign-in library. Main starts a local HTTP server on a free
 * loopback port and then runs, in order: sign in, authenticated GET, POST and PUT, profile editing
 * and sign out. A last call follows that asks for sign-in again and may be cancelled. The server
 * answers each request with the method, Authorization header and body it received, as JSON. The
 * exit code is 0 on success and 1 when any exception reaches Main.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RaldaDor.AADB2C;
using RaldaDor.AADB2C.Errors;

namespace AADB2CExample
{
    // what the local server saw of a call
    public class Risposta
    {
        public string Metodo { get; set; }
        public string Autorizzazione { get; set; }
        public string Corpo { get; set; }
    }

    static class Program
    {
        [STAThread]
        static int Main()
        {
            // Port 0 lets the system choose a free port; the listener is stopped right away so
            // HttpListener can bind the same port.
            TcpListener t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)t.LocalEndpoint).Port + "/";
            t.Stop();
            HttpListener server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // The server loop runs on a pool thread while Main blocks; GetResult rethrows the
            // original exception, not an AggregateException.
            Task.Run(() => Servi(server));
            try
            {
                Esegui(url + "api/dati").GetAwaiter().GetResult();
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("errore: " + ex.GetType().Name + ": " + ex.Message);
                return 1;
            }
            finally
            {
                // Stopping the listener makes GetContext throw, which ends the loop in Servi.
                server.Stop();
            }
        }

        static async Task Esegui(string api)
        {
            AuthenticationService auth = new AuthenticationService("esempio-client", "esempio.onmicrosoft.com", new[] { "https://esempio.onmicrosoft.com/api/dati" });
            Console.WriteLine("accesso (\"Password dimenticata?\" porta alla reimpostazione della password)");
            await auth.SignInAsync();
            Stampa(await auth.GetAuthRequestAsync<Risposta>(api));
            Stampa(await auth.PostAuthRequestAsync<Risposta, object>(api, new { nome = "prova", valore = 1 }));
            Stampa(await auth.PutAuthRequestAsync<Risposta, object>(api, new { nome = "prova", valore = 2 }));
            Console.WriteLine("modifica del profilo");
            await auth.EditProfileAsync();
            auth.SignOut();
            Console.WriteLine("uscita: la prossima chiamata chiede di nuovo l'accesso (Annulla per annullarlo)");
            try
            {
                // After SignOut this call prompts again. Cancelling raises
                // AuthenticationCanceledException, caught here; any other exception goes up to
                // Main.
                Stampa(await auth.GetAuthRequestAsync<Risposta>(api));
            }
            catch (AuthenticationCanceledException)
            {
                Console.WriteLine("accesso annullato: AuthenticationCanceledException");
            }
        }

        static void Stampa(Risposta r)
        {
            Console.WriteLine("risposta: " + r.Metodo + " " + r.Autorizzazione + " " + r.Corpo);
        }

        // the API: answers with what it saw, 401 without a Bearer token
        static void Servi(HttpListener server)
        {
            while (server.IsListening)
            {
                HttpListenerContext c;
                try { c = server.GetContext(); } catch { return; }
                string aut = c.Request.Headers["Authorization"] ?? "";
                // The body is read in full before answering, so POST and PUT payloads come back in
                // Corpo.
                string corpo = new StreamReader(c.Request.InputStream).ReadToEnd();
                Console.WriteLine("server: " + c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath + " Authorization: " + aut);
                // 200 only with "Bearer " followed by at least one character; a bare "Bearer "
                // (length 7) or no header gives 401, still with the JSON body.
                c.Response.StatusCode = aut.StartsWith("Bearer ") && aut.Length > 7 ? 200 : 401;
                byte[] b = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new Risposta { Metodo = c.Request.HttpMethod, Autorizzazione = aut, Corpo = corpo }));
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            }
        }
    }
}
