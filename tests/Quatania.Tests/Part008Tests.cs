/*
 * Tests for loading the video player's catalogue. A local HTTP server serves the catalogue and
 * credits files, VideoData reads and parses them, and FormPlayer shows the result as a category
 * tree with the credits text. Server must run before ReadVideoData, because it rewrites the player
 * settings that hold both URLs.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using CdPlayer;
using Quatania.CDTranslatorMgd;
using Xunit;

namespace Quatania.Tests
{
  public class Part008Tests
  {
    /// <summary>
    /// This text is served for every path except credits.txt. Lines in angle brackets open a
    /// category, lines starting with // are skipped, and video lines have the form
    /// "0|url|description". The entry with an extra | in its description is the one the tests
    /// expect to be dropped.
    /// </summary>
    const string catalogo = "// catalogo\n<Primi passi>\n0|http://v/intro|Introduzione\n0|http://v/nuovo|Nuovo | progetto\n<Tracciati>\n// stradali\n0|http://v/tr|Disegno del tracciato\n";

    // a local server for the catalogue and the credits; the player's settings point at it
    static HttpListener Server(out string url)
    {
      // Binding to port 0 lets the OS pick a free port. The listener is stopped at once so
      // HttpListener can take that port for its prefix.
      TcpListener t = new TcpListener(IPAddress.Loopback, 0);
      t.Start();
      url = "http://127.0.0.1:" + ((IPEndPoint)t.LocalEndpoint).Port + "/";
      t.Stop();
      HttpListener h = new HttpListener();
      h.Prefixes.Add(url);
      h.Start();
      Task.Run(() =>
      {
        // Each iteration serves one request until the listener is closed; GetContext then throws
        // and the task ends.
        while (h.IsListening)
        {
          HttpListenerContext c;
          try { c = h.GetContext(); } catch { return; }
          // A path ending in credits.txt gets the credits text, and any other path gets the
          // catalogue.
          byte[] b = Encoding.UTF8.GetBytes(c.Request.Url.AbsolutePath.EndsWith("credits.txt") ? "Grazie a tutti" : catalogo);
          c.Response.OutputStream.Write(b, 0, b.Length);
          c.Response.Close();
        }
      });
      CdPlayer.Properties.Settings.Default["datafile"] = url + "tutorials/video_data.txt";
      CdPlayer.Properties.Settings.Default["credits"] = url + "tutorials/credits.txt";
      return h;
    }

    [Fact]
    public void CatalogoPerCategoriaNellaFinestraConICrediti()
    {
      VideoData vd;
      using (Server(out _))
        Assert.Equal(1, (vd = new VideoData()).ReadVideoData());
      // Of the three video lines only two survive parsing, and each is tagged with the category
      // line above it.
      Assert.Equal(new[] { "Introduzione", "Disegno del tracciato" }, vd.VideoList.Select(v => v.Descrizione));
      Assert.Equal(new[] { "Primi passi", "Tracciati" }, vd.VideoList.Select(v => v.Categoria));
      Assert.Equal("http://v/tr", vd.VideoList[1].Url);
      Assert.Equal("Grazie a tutti", vd.CreditsText);
      using (FormPlayer f = new FormPlayer(vd, IDizionarioFactoryMgd.getFactory().getDizionario("cdplayer.exe")))
      {
        f.Show();
        // The top-level nodes are the categories, and their children are the video descriptions.
        TreeView elenco = (TreeView)f.Controls.Find("elenco", true)[0];
        Assert.Equal(new[] { "Primi passi", "Tracciati" }, elenco.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal("Disegno del tracciato", elenco.Nodes[1].Nodes[0].Text);
        Assert.Equal("Grazie a tutti", f.Controls.Find("crediti", true)[0].Text);
      }
    }

    [Fact]
    public void ServerFermoDaZeroELasciaIlCatalogoPrecedente()
    {
      VideoData vd;
      using (Server(out _))
        (vd = new VideoData()).ReadVideoData();
      // With the server down, ReadVideoData returns 0 and keeps the list and credits from the
      // earlier successful read.
      Assert.Equal(0, vd.ReadVideoData());
      Assert.Equal(2, vd.VideoList.Count);
      Assert.Equal("Grazie a tutti", vd.CreditsText);
    }
  }
}
