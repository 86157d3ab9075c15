/*
 * Tests for the rail survey import. A semicolon CSV with left, centre and right rail points is
 * turned into CD-PX-PUNTO blocks, with attributes, on per-rail layers. ImportMgr is also tested
 * directly for centre elevation, header detection and line names, and for inserting a point with
 * the CDQPUNTI symbol set. Pilota answers the modal forms the command opens, recording their
 * titles in order, so each test gives the import form and any warning in the order they are
 * expected to appear. Csv rewrites one fixed temp file on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.ProjectManager;
using RailDataImport;
using Xunit;

namespace Quatania.Tests
{
  public class Part019Tests
  {
    /// <summary>
    /// Folder passed to CadHost.Program.CaricaDisegno to open the drawing the command works on.
    /// </summary>
    private static readonly string cd = CDProjectManager.Utils().GetCDPath();

    private const string Intestazione = "NAME;CODE;XL;YL;ZL;XC;YC;ZC;XR;YR;ZR;CANT;GAUGE;CHAINAGE;LINE";
    /// <summary>
    /// ZC is 0 on every row, so the centre elevation has to come from GetCenterElev rather than
    /// from the file.
    /// </summary>
    private static readonly string[] Righe =
    {
      "P1;TR;1000.000;2000.000;10.000;1000.750;2000.000;0;1001.500;2000.000;10.100;0.060;1.435;0.000;L1",
      "P2;TR;1000.000;2010.000;10.200;1000.750;2010.000;0;1001.500;2010.000;10.100;0.100;1.435;10.000;L1",
      "P3;TR;1000.000;2020.000;10.300;1000.750;2020.000;0;1001.500;2020.000;10.300;0.000;1.435;20.000;L1",
    };

    private static string Csv(params string[] righe)
    {
      // Always the same path: each call overwrites the previous file, and the import remembers
      // this folder as its current directory.
      string f = Path.Combine(Path.GetTempPath(), "rilievo019.csv");
      File.WriteAllLines(f, righe);
      return f;
    }

    // risponde alle finestre modali che si aprono: ogni finestra nuova passa una volta al gestore,
    // fuori dal Tick così che le finestre aperte dal gestore ricevano a loro volta risposta
    private static Timer Pilota(List<string> titoli, Action<Form> gestore)
    {
      var viste = new HashSet<Form>();
      var timer = new Timer { Interval = 100 };
      timer.Tick += (s, e) =>
      {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
          if (f.Visible && f.IsHandleCreated && viste.Add(f))
          {
            titoli.Add(f.Text);
            f.BeginInvoke(new Action(() => gestore(f)));
          }
      };
      timer.Start();
      return timer;
    }

    private static void Compila(Form f, string file, string soglia)
    {
      // Find is recursive and takes the first match; a missing control name throws.
      Action<string, string> testo = (nome, v) => f.Controls.Find(nome, true)[0].Text = v;
      testo("textBox_file", file);
      testo("textBox_mincant", soglia);
      testo("textBox_leftlay", "L1LEFT");
      testo("textBox_centerlay", "L1CENTER");
      testo("textBox_rightlay", "L1RIGHT");
      ((Button)f.Controls.Find("button_ok", true)[0]).PerformClick();
    }

    private static Dictionary<string, string> Attributi(CadEntity e)
    {
      // Requests groups 2 and 1; after GetAttributes, group 2 holds the tags and group 1 the
      // values at the same index.
      var a = new CADDatoArrayMgd();
      a.Add(2);
      a.Add(1);
      ((IBlockRefIDMgd)CadDrawing.Current.Id(e)).GetAttributes(a);
      var d = new Dictionary<string, string>();
      for (int i = 0; i < a.GetArray(2).GetCount(); i++)
        d[a.GetArray(2)[i].GetStringa()] = a.GetArray(1)[i].GetStringa();
      return d;
    }

    [Fact]
    public void ComandoImportaIPuntiDelleTreRotaie()
    {
      CadDrawing.Current = CadHost.Program.CaricaDisegno(null, cd);
      string file = Csv(new[] { Intestazione }.Concat(Righe).ToArray());
      var titoli = new List<string>();
      // una soglia con la virgola è rifiutata con l'avviso, poi si corregge
      using (Pilota(titoli, f =>
      {
        if (f is ImportForm)
          Compila(f, file, "0,08");
        else
        {
          // Closes the warning, then refills the still-open import form. BeginInvoke delays that
          // until the warning has gone.
          f.Close();
          Form import = Application.OpenForms.OfType<ImportForm>().First();
          import.BeginInvoke(new Action(() => Compila(import, file, "0.08")));
        }
      }))
        RailDataImportCommand.Start(0);

      var blocchi = CadDrawing.Current.Entita.Where(e => e.Tipo == 10032 && e.Trova(2).GetStringa() == "CD-PX-PUNTO").ToList();
      // Three rows times three rails.
      Assert.Equal(9, blocchi.Count);
      Assert.Equal(new[] { "Importa dati da carrello", "Attenzione" }, titoli);
      // The folder of the imported file is saved as curDir; trailing slashes are trimmed on both
      // sides before comparing.
      Assert.Equal(Path.GetTempPath().TrimEnd('/'), RailDataImport.Properties.Settings.Default.curDir.TrimEnd('/'));

      CadEntity asse1 = blocchi.Single(e => e.Layer == "CD-PX-L1CENTER-PUNTO" && e.Punti()[0].y == 2000);
      // Row P1 has cant 0.06, below the 0.08 threshold, so the centre is 10.00 + 0.06 / 2 = 10.03,
      // the same value GetCenterElev returns in its test.
      Assert.Equal(10.03, asse1.Punti()[0].z, 6);
      Assert.Equal(1.5, asse1.Trova(41).GetPunto().x, 6);
      var attr = Attributi(asse1);
      Assert.Equal("1", attr["PUNTO0"]);
      Assert.Equal("P1", attr["PUNTO1"]);
      Assert.Equal("10.03", attr["PUNTO4"]);
      Assert.Equal("TR", attr["PUNTO5"]);
      // PUNTO6 holds the row's chainage with two decimals: 0.00 here, 10.00 for P2.
      Assert.Equal("0.00", attr["PUNTO6"]);

      CadEntity destra2 = blocchi.Single(e => e.Layer == "CD-PX-L1RIGHT-PUNTO" && e.Punti()[0].y == 2010);
      Assert.Equal(1001.5, destra2.Punti()[0].x, 6);
      Assert.Equal("10.00", Attributi(destra2)["PUNTO6"]);
      // Each rail prefix gets six layers, one per suffix.
      foreach (string suffisso in new[] { "PUNTO", "S", "N", "Q", "C", "D" })
        Assert.NotNull(CadDrawing.Current.TrovaRecord(CadDrawing.LAYER_TABLE, "CD-PX-L1LEFT-" + suffisso));
    }

    [Fact]
    public void FileMancanteDaIlMessaggioENonDisegna()
    {
      CadDrawing.Current = CadHost.Program.CaricaDisegno(null, cd);
      // Blanked first, so the final assertion shows that the form value was stored even though the
      // import then failed.
      RailDataImport.Properties.Settings.Default.leftlayer = "";
      var titoli = new List<string>();
      using (Pilota(titoli, f =>
      {
        if (f is ImportForm)
          Compila(f, "/tmp/non/esiste.csv", "0.08");
        else
        {
          f.Close();
          Form import = Application.OpenForms.OfType<ImportForm>().First();
          import.BeginInvoke(new Action(import.Close));
        }
      }))
        RailDataImportCommand.Start(0);

      Assert.Equal(new[] { "Importa dati da carrello", "Attenzione" }, titoli);
      // The missing file produces only the warning; nothing is drawn.
      Assert.Empty(CadDrawing.Current.Entita);
      Assert.Equal("L1LEFT", RailDataImport.Properties.Settings.Default.leftlayer);
    }

    [Fact]
    public void QuotaAsseSegueLaSogliaDiSopraelevazione()
    {
      var mgr = new ImportMgr();
      // Cant 0.06 is below 0.08 and gives 10.03. A cant at the threshold or one that does not
      // parse ("x") gives 10.00.
      Assert.Equal(10.03, mgr.GetCenterElev(0.08, "0.06", 10.10, 10.00), 6);
      Assert.Equal(10.00, mgr.GetCenterElev(0.08, "0.08", 10.00, 10.10), 6);
      Assert.Equal(10.00, mgr.GetCenterElev(0.08, "x", 10.00, 10.10), 6);
    }

    [Fact]
    public void IntestazioniEDelimitatoriDelFile()
    {
      var mgr = new ImportMgr();
      string riga = Righe[0].Replace(';', ',');
      var sx = new List<GedoPoint>();
      var asse = new List<GedoPoint>();
      var dx = new List<GedoPoint>();
      // A free title line, then a comma header starting PRENOM, then one comma row: accepted, with
      // one point on each list.
      Assert.True(mgr.ReadCSVFile(Csv("rilievo carrello", "PRENOM,CODE", riga), 0.08, sx, asse, dx));
      Assert.Equal(1, sx.Count);
      Assert.Equal("L1", asse[0]._linename);
      Assert.Equal(1001.5, dx[0]._x, 6);

      // A header without the expected columns is rejected. The lists are reused and not cleared,
      // so the count stays 1.
      Assert.False(mgr.ReadCSVFile(Csv("X;Y", Righe[0]), 0.08, sx, asse, dx));
      Assert.Equal(1, sx.Count);

      Assert.True(mgr.GetLineName(Csv(Intestazione, Righe[0]), out string linea));
      Assert.Equal("L1", linea);
      // The line name is read from the same CSV layouts that ReadCSVFile accepts, giving L1 in
      // both cases.
      Assert.True(mgr.GetLineName(Csv("PRENOM,CODE", riga), out linea));
      Assert.Equal("L1", linea);
    }

    [Fact]
    public void CDQPUNTIZeroInserisceAQuotaZeroMaMostraLaQuota()
    {
      CadDrawing.Current = CadHost.Program.CaricaDisegno(null, cd);
      var v = new CADDatoArrayMgd();
      v.Add(1, "0");
      // CDQPUNTI set to "0" asks for points to be inserted at elevation zero.
      CDProjectManager.Utils().PutSym("CDQPUNTI", v);
      var pt = new GedoPoint { _name = "P9", _x = 1, _y = 2, _z = 12.346, _chainage = 5 };
      Assert.True(new ImportMgr().DisegnaCDPunto(pt, "L1LEFT"));

      CadEntity e = CadDrawing.Current.Entita.Single();
      Assert.Equal(0, e.Punti()[0].z);
      // The attribute still shows the real elevation, 12.346 rounded to 12.35.
      Assert.Equal("12.35", Attributi(e)["PUNTO4"]);
    }
  }
}
