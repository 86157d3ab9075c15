/*
 * Tests for AuthenticationService's sign-in flows and its authenticated GET, POST and PUT calls.
 * The constructor starts a local HttpListener that echoes each request's method, Authorization
 * header and body as JSON, so tests can check what the service sent. Rispondi runs on a background
 * task and answers the service's sign-in windows in the given order while the test awaits the
 * service. Awaiting its task at the end surfaces any failed answer.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using RaldaDor.AADB2C;
using RaldaDor.AADB2C.Errors;
using Xunit;

namespace Quatania.Tests
{
  public class Part012Tests : IDisposable
  {
    /// <summary>
    /// This holds the echo of one request, which the server serializes and the service's typed
    /// calls deserialize.
    /// </summary>
    public class Visto
    {
      public string Metodo, Autorizzazione, Corpo;
    }

    readonly HttpListener server = new HttpListener();
    readonly string api;

    // the API: answers with what it saw; /errore answers 500
    public Part012Tests()
    {
      // Port 0 makes the OS choose a free port, which is released at once so HttpListener can use
      // it.
      TcpListener t = new TcpListener(IPAddress.Loopback, 0);
      t.Start();
      api = "http://127.0.0.1:" + ((IPEndPoint)t.LocalEndpoint).Port + "/";
      t.Stop();
      server.Prefixes.Add(api);
      server.Start();
      Task.Run(() =>
      {
        while (server.IsListening)
        {
          HttpListenerContext c;
          // Once Dispose closes the listener, GetContext throws and the loop ends.
          try { c = server.GetContext(); } catch { return; }
          Visto v = new Visto { Metodo = c.Request.HttpMethod, Autorizzazione = c.Request.Headers["Authorization"], Corpo = new StreamReader(c.Request.InputStream).ReadToEnd() };
          c.Response.StatusCode = c.Request.Url.AbsolutePath == "/errore" ? 500 : 200;
          byte[] b = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(v));
          c.Response.OutputStream.Write(b, 0, b.Length);
          c.Response.Close();
        }
      });
    }

    public void Dispose() { server.Close(); }

    /// <summary>
    /// Each call builds a new service with a random client id.
    /// </summary>
    static AuthenticationService Servizio() => new AuthenticationService(Guid.NewGuid().ToString(), "prova.onmicrosoft.com", new[] { "https://prova.onmicrosoft.com/api" });

    // answers the sign-in windows in turn, each "policy:answer": a user name signs in, "?" is
    // "Password dimenticata?", "" cancels
    static Task Rispondi(params string[] risposte)
    {
      return Task.Run(() =>
      {
        Form prec = null;
        foreach (string r in risposte)
        {
          Form f = null;
          // This polls every 25 ms, for up to 400 tries or about 10 seconds, for a visible sign-in
          // form other than the one just answered. If none appears, f stays null and the next line
          // fails the task.
          for (int i = 0; i < 400 && f == null; i++)
          {
            Thread.Sleep(25);
            // OpenForms can change while this thread enumerates it, so that exception is ignored
            // and the poll is retried.
            try { f = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(x => x.Name == "FormAccesso" && x != prec && x.Visible); } catch (InvalidOperationException) { }
          }
          string[] p = r.Split(':');
          // The title carries the policy name, which checks which flow the service opened.
          Assert.Equal("Accesso - " + p[0], f.Text);
          // The controls are changed on the form's own thread through Invoke.
          f.Invoke((Action)(() =>
          {
            f.Controls.Find("utente", true)[0].Text = p[1];
            // An empty answer clicks Annulla, ? clicks Password dimenticata?, and anything else
            // clicks Accedi.
            string tasto = p[1] == "" ? "Annulla" : p[1] == "?" ? "Password dimenticata?" : "Accedi";
            Tutti(f).OfType<Button>().First(b => b.Text == tasto).PerformClick();
          }));
          prec = f;
        }
      });
    }

    /// <summary>
    /// Flattens the control tree depth first, with each parent before its children.
    /// </summary>
    static Control[] Tutti(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Tutti(x))).ToArray();

    [Fact]
    public async Task AccessoEChiamateGetPostPutColToken()
    {
      AuthenticationService auth = Servizio();
      Task utente = Rispondi("B2C_1_SiV2:mario");
      await auth.SignInAsync();
      Visto g = await auth.GetAuthRequestAsync<Visto>(api + "dati");
      Visto p = await auth.PostAuthRequestAsync<Visto, object>(api + "dati", new { valore = 1 });
      Visto u = await auth.PutAuthRequestAsync<Visto, object>(api + "dati", new { valore = 2 });
      await utente;
      Assert.StartsWith("Bearer ", g.Autorizzazione);
      Assert.True(g.Autorizzazione.Length > 20);
      Assert.Equal(new[] { "GET", "POST", "PUT" }, new[] { g.Metodo, p.Metodo, u.Metodo });
      // POST and PUT reuse the token from the GET without opening another sign-in window.
      Assert.Equal(new[] { g.Autorizzazione, g.Autorizzazione }, new[] { p.Autorizzazione, u.Autorizzazione });
      Assert.Equal("{\"valore\":2}", u.Corpo);
      // The 500 returned for /errore becomes an ApiRequestException.
      await Assert.ThrowsAsync<ApiRequestException>(() => auth.GetAuthRequestAsync<Visto>(api + "errore"));
    }

    [Fact]
    public async Task PasswordDimenticataPassaPerLaReimpostazione()
    {
      AuthenticationService auth = Servizio();
      // the reset signs in under the reset policy only: the call after it asks for sign-in again
      Task utente = Rispondi("B2C_1_SiV2:?", "B2C_1_ResetV2:mario", "B2C_1_SiV2:mario", "B2C_1_SuSi:?", "B2C_1_ResetV2:anna");
      await auth.SignInAsync();
      Visto g = await auth.GetAuthRequestAsync<Visto>(api + "dati");
      // Sign-up-sign-in answered with ? also goes through the reset policy, where anna is the
      // answer.
      await auth.SignUpSignInAsync();
      await utente;
      Assert.StartsWith("Bearer ", g.Autorizzazione);
    }

    [Fact]
    public async Task AccessoAnnullatoDaAuthenticationCanceledException()
    {
      AuthenticationService auth = Servizio();
      // Cancelling sign-in, cancelling sign-up-sign-in, and cancelling the reset reached through ?
      // each end in AuthenticationCanceledException.
      Task utente = Rispondi("B2C_1_SiV2:", "B2C_1_SuSi:", "B2C_1_SiV2:?", "B2C_1_ResetV2:");
      await Assert.ThrowsAsync<AuthenticationCanceledException>(() => auth.SignInAsync());
      await Assert.ThrowsAsync<AuthenticationCanceledException>(() => auth.SignUpSignInAsync());
      await Assert.ThrowsAsync<AuthenticationCanceledException>(() => auth.SignInAsync());
      await utente;
    }

    [Fact]
    public async Task ModificaProfiloEUscitaChiedeDiNuovoLAccesso()
    {
      AuthenticationService auth = Servizio();
      Task utente = Rispondi("B2C_1_SuSi:mario", "B2C_1_edit_profile:mario", "B2C_1_edit_profile:", "B2C_1_SuSi:");
      await auth.SignUpSignInAsync();
      await auth.EditProfileAsync();
      // Cancelling profile editing raises AuthenticationException itself rather than the cancel
      // exception.
      await Assert.ThrowsAsync<AuthenticationException>(() => auth.EditProfileAsync());
      // The earlier sign-in still holds, so this call opens no window.
      Assert.StartsWith("Bearer ", (await auth.GetAuthRequestAsync<Visto>(api + "dati")).Autorizzazione);
      auth.SignOut();
      // After SignOut the call asks for sign-in again under B2C_1_SuSi, and cancelling that window
      // fails the call.
      await Assert.ThrowsAsync<AuthenticationCanceledException>(() => auth.GetAuthRequestAsync<Visto>(api + "dati"));
      await utente;
    }
  }
}
