/*
 * Tests for the section commands PlSez, PlSez1, Nsez, PrSez and PrSez1, run against an in-memory
 * CAD drawing. Each test builds the drawing with Disegno, queues command-line answers with
 * Risposte and dialog field values with Finestre, then starts a command. It then inspects the
 * resulting entities through Sezioni and Punti. A timer created in the constructor answers dialogs
 * and message boxes: it takes the queued field sets in the order the dialogs open and records
 * every message text in messaggi.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDPlSez;
using Quatania.CDProjectManagerMgd;
using Quatania.GenericDatoMgd;
using Xunit;

namespace Quatania.Tests
{
  public class Part009Tests : IDisposable
  {
    private const int SHORT = (int)CADActivationInfo.ActivationTypes.CAD_ACTIONSHORT;
    private const int FULL = (int)CADActivationInfo.ActivationTypes.CAD_ACTIONFULL;
    private const string PD = "CD-CIVIL_DESIGN-CD-PD", RR = "CD-CIVIL_DESIGN-CD-RR";
    private readonly List<string> messaggi = new List<string>();
    /// <summary>
    /// Disegno sets these, and the tests read their handles to pass them as answers.
    /// </summary>
    private CadEntity asse, cartiglio;

    // tracciato (0,0)-(100,0)-(200,100) da progressiva 0 e cartiglio di profilo 0..250 x -200..-150
    private void Disegno(int ambiente)
    {
      // Each call creates a fresh drawing, so Disegno can be called twice in one test with a
      // different environment value.
      CadDrawing.Current = new CadDrawing();
      // The alignment runs from (0,0) to (100,0) to (200,100), a total length of 100 + √20000 ≈
      // 241.42, which bounds the stations the commands produce.
      asse = Entita(10022, new[] { 0.0, 0, 100, 0, 200, 100 }, PD, 5001, "Asse 1", "T1", 0.0);
      cartiglio = Entita(10100, new[] { 0.0, -200, 250, -150 }, RR, 5030, 0.0, 1.0);
      Sym("CDAMBIENTE", ambiente);
      Sym("CDOGGATTIVO", cartiglio.Handle);
      Sym("OSMODE", 35);
    }

    private static void Sym(string nome, object v)
    {
      CADDatoArrayMgd a = new CADDatoArrayMgd();
      // Integers are stored as integers, and any other value is cast to string, so only int and
      // string values work.
      if (v is int i) a.Add(1, i); else a.Add(1, (string)v);
      ProjectManager.CDProjectManager.Utils().PutSym(nome, a);
    }

    private static CadEntity Entita(int tipo, double[] xy, string app, params object[] xdata)
    {
      CADDatoArrayMgd d = new CADDatoArrayMgd();
      // xy holds x,y pairs, and each pair becomes one point with z = 0.
      for (int i = 0; i < xy.Length; i += 2)
        d.Add(10, new Point3DMgd(xy[i], xy[i + 1], 0));
      CadEntity e = CadDrawing.Current.NuovaEntita(tipo, d);
      // Without an application name the entity gets no extended data, as with the plain line in
      // the PlSez1 test.
      if (app == null)
        return e;
      CADDatoArrayMgd x = new CADDatoArrayMgd();
      foreach (object o in xdata)
        if (o is int i) x.Add(1070, i); else if (o is double r) x.Add(1040, r); else x.Add(1000, (string)o);
      e.XData[app] = x;
      return e;
    }

    private static void Risposte(params string[] righe)
    {
      Queue<string> q = new Queue<string>(righe);
      // Each prompt takes the next answer, and once the answers run out the source returns null.
      CadInput.Sorgente = () => q.Count > 0 ? q.Dequeue() : null;
    }

    private readonly Queue<string[]> campi = new Queue<string[]>();
    private readonly Timer timer = new Timer { Interval = 50 };

    // alle finestre che si aprono, nell'ordine: imposta i campi (nome=valore) e preme OK, o Annulla
    // se i campi sono null o non ce ne sono più; ai messaggi risponde Sì o li chiude, annotandoli
    public Part009Tests()
    {
      timer.Tick += (s, e) =>
      {
        // A Windows Forms timer ticks on the UI thread, so it still fires while a modal dialog
        // runs its message loop. The last visible modal form is the one currently waiting.
        Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal);
        if (f == null)
          return;
        // Any form other than a section dialog is treated as a message box.
        if (!(f is FormSezioniBase))
        {
          // il testo del messaggio di Mono
          string testo = MessaggiMono.Testo(f);
          messaggi.Add(testo);
          // Questions ending in ? get Yes, so prompts such as turning a line into a section are
          // accepted.
          f.DialogResult = testo.EndsWith("?") ? DialogResult.Yes : DialogResult.OK;
          return;
        }
        // Each dialog takes one queued field set. A null entry or an empty queue cancels the
        // dialog, while an empty array accepts it unchanged.
        string[] c = campi.Count > 0 ? campi.Dequeue() : null;
        if (c == null)
          ((Button)f.CancelButton).PerformClick();
        else
        {
          foreach (string nv in c)
            ((TextBox)f.Controls.Find(nv.Split('=')[0], true)[0]).Text = nv.Split('=')[1];
          ((Button)f.AcceptButton).PerformClick();
        }
      };
      timer.Start();
    }

    public void Dispose()
    {
      timer.Dispose();
    }

    private void Finestre(params string[][] c)
    {
      foreach (string[] x in c)
        campi.Enqueue(x);
    }

    private static List<CadEntity> Sezioni(string app = PD)
    {
      // Sections are the entities, not deleted, whose extended data under app starts with the
      // integer 5020 or 5021; they are returned in drawing order.
      return CadDrawing.Current.Entita.Where(e => !e.Cancellata && e.XData.ContainsKey(app) && (e.XData[app][0].GetIntero() == 5020 || e.XData[app][0].GetIntero() == 5021)).ToList();
    }

    private static void Punti(CadEntity e, params double[] xy)
    {
      // Only as many points as xy gives are compared, to 6 decimal places.
      List<Point3DMgd> p = e.Punti();
      for (int i = 0; i < xy.Length; i += 2)
      {
        Assert.Equal(xy[i], p[i / 2].x, 6);
        Assert.Equal(xy[i + 1], p[i / 2].y, 6);
      }
    }

    [Fact]
    public void PlSezDisegnaLeSezioniPerpendicolariAlPasso()
    {
      Disegno(0);
      Risposte(asse.Handle);
      Finestre(new[] { "textPasso=50", "textSx=10", "textDx=5" });
      CDPlSezCommand.Start(SHORT);
      List<CadEntity> s = Sezioni();
      // With step 50 along an alignment 241.42 long, the stations run from 0 to 200, since 250
      // would pass the end.
      Assert.Equal(new[] { 0.0, 50, 100, 150, 200 }, s.Select(e => e.XData[PD][3].GetDouble()));
      Assert.All(s, e => Assert.Equal("CD-SEZIONI", e.Layer));
      // The getter is chosen by TipoFisico: 3 reads a string, 1 reads an integer, and anything
      // else reads a double.
      Assert.Equal(new object[] { 5020, "S4", "T1", 150.0, 10.0, 5.0 }, s[3].XData[PD].Select(d => d.TipoFisico == 3 ? (object)d.GetStringa() : d.TipoFisico == 1 ? (object)d.GetIntero() : d.GetDouble()));
      // Station 150 lies 50 along the second segment, whose direction is (c, c). The axis point is
      // (100+50c, 50c), the left end is 10 along (-c, c) and the right end is 5 along (c, -c).
      double c = Math.Sqrt(0.5), x = 100 + 50 * c;
      Punti(s[3], x - 10 * c, x - 100 + 10 * c, x + 5 * c, x - 100 - 5 * c);
      // On the first segment the perpendicular is the y axis, so left 10 gives (0,10) and right 5
      // gives (0,-5).
      Punti(s[0], 0, 10, 0, -5);
      CADDatoArrayMgd v = new CADDatoArrayMgd();
      ProjectManager.CDProjectManager.Utils().GetSym("OSMODE", v);
      // The command must leave the OSMODE symbol as Disegno set it.
      Assert.Equal(35, v[0].GetIntero());
    }

    [Fact]
    public void AnnullareLasciaIlDisegnoComEra()
    {
      Disegno(2);
      int n = CadDrawing.Current.Entita.Count;
      // This tests three ways out: ESC at the first prompt, a cancelled dialog after picking the
      // alignment, and ESC after picking the alignment in PlSez1.
      Risposte("ESC");
      CDPlSezCommand.Start(SHORT);
      Risposte(asse.Handle);
      Finestre((string[])null);
      CDPlSezCommand.Start(SHORT);
      Risposte("ESC", asse.Handle, "ESC");
      CDPlSez1Command.Start(SHORT);
      Assert.Equal(n, CadDrawing.Current.Entita.Count);
    }

    [Fact]
    public void PlSez1ModificaSulPostoTrasformaUnaLineaEInserisceAlPunto()
    {
      Disegno(0);
      CadEntity linea = Entita(10021, new[] { 50.0, -10, 50, 15 }, null);
      Risposte(linea.Handle);
      Finestre(new string[0]);
      CDPlSez1Command.Start(SHORT);
      Assert.Equal(new[] { "S1", "T1" }, linea.XData[PD].Skip(1).Take(2).Select(d => d.GetStringa()));
      // The line crosses the first segment at x = 50, which gives station 50, left width 15 and
      // right width 10.
      Assert.Equal(new[] { 50.0, 15, 10 }, linea.XData[PD].Skip(3).Select(d => d.GetDouble()));
      // The points are rewritten with the left end first, reversing the order in which they were
      // drawn.
      Punti(linea, 50, 15, 50, -10);
      Assert.Contains("La linea non e' una sezione! La trasformo in sezione?", string.Join("|", messaggi));

      Risposte(linea.Handle);
      Finestre(new[] { "textProg=60", "textSx=7" });
      CDPlSez1Command.Start(SHORT);
      Assert.Single(Sezioni());
      // Only the fields given change: station becomes 60 and left becomes 7, while the right width
      // stays 10.
      Punti(linea, 60, 7, 60, -10);

      // The command's prompts take these answers in order, and the point 150,40 sets the station
      // of a new section.
      Risposte("ESC", asse.Handle, "150,40");
      Finestre(new[] { "textDx=3" });
      CDPlSez1Command.Start(SHORT);
      CadEntity nuova = Sezioni().Last();
      // The new name follows the existing S1.
      Assert.Equal("S2", nuova.XData[PD][1].GetStringa());
      // Projecting (150,40) on the second segment gives (50,40)·(c,c) = 90c = 45√2. So the station
      // is 100 + 45√2, which equals 100 + 0.45·√20000 ≈ 163.64.
      Assert.Equal(100 + 0.45 * Math.Sqrt(20000), nuova.XData[PD][3].GetDouble(), 3);
    }

    [Fact]
    public void PlSez1SezioneSenzaTracciatoNonValida()
    {
      Disegno(0);
      // Its extended data names an alignment, ALTRO, that the drawing does not hold.
      CadEntity orfana = Entita(10021, new[] { 0.0, 0, 0, 1 }, PD, 5020, "S1", "ALTRO", 10.0, 1.0, 1.0);
      Risposte(orfana.Handle);
      CDPlSez1Command.Start(FULL);
      Assert.Contains("Entità non valida!", string.Join("|", messaggi));
      // The rejected entity keeps its points.
      Assert.Equal(new[] { 0.0, 0, 0, 1 }, orfana.Punti().SelectMany(p => new[] { p.x, p.y }));
    }

    [Fact]
    public void NsezConIlTracciatoAttivoNumeraDopoEsistentiESostituisceIlNome()
    {
      Disegno(2);
      Sym("CDOGGATTIVO", asse.Handle);
      // An existing section X on T1 makes the new numbering start at S2.
      Entita(10021, new[] { 0.0, 0, 0, 1 }, PD, 5020, "X", "T1", 10.0, 1.0, 1.0);
      Finestre(new[] { "textNumero=3" });
      CDNsezCommand.Start(FULL);
      List<CadEntity> s = Sezioni();
      Assert.Equal(new[] { "X", "S2", "S3", "S4" }, s.Select(e => e.XData[PD][1].GetStringa()));
      // The last of the three new sections sits at the end of the alignment, 100 + √20000.
      Assert.Equal(100 + Math.Sqrt(20000), s[3].XData[PD][3].GetDouble(), 3);

      Finestre(new[] { "textNumero=1", "textPrimo=3", "textIni=30" });
      CDNsezCommand.Start(FULL);
      Assert.Equal(4, Sezioni().Count);
      // Asking for one section with first number 3 at station 30 updates S3 in place. So the count
      // stays 4, and the earlier reference s[2] sees the new station.
      Assert.Equal(30, s[2].XData[PD][3].GetDouble());
    }

    [Fact]
    public void PrSezSulCartiglioAttivoOMessaggio()
    {
      Disegno(2);
      CDPrSezCommand.Start(SHORT);
      // With environment 2 the command only shows the message and draws nothing.
      Assert.Equal(new[] { "Funzione non abilitata per l'oggetto attivo" }, messaggi);
      Assert.Empty(Sezioni(RR));

      Disegno(4);
      Finestre(new[] { "textPasso=100" });
      CDPrSezCommand.Start(SHORT);
      List<CadEntity> s = Sezioni(RR);
      // Step 100 across the frame width 0..250 gives stations 0, 100 and 200, read here from index
      // 2 of the extended data.
      Assert.Equal(new[] { 0.0, 100, 200 }, s.Select(e => e.XData[RR][2].GetDouble()));
      Assert.All(s, e => Assert.Equal(10100, e.Tipo));
      // Each section spans the frame height at its station's x.
      Punti(s[1], 100, -200, 100, -150);
    }

    [Fact]
    public void PrSez1FuoriDalCartiglioRichiedeEModificaSulPosto()
    {
      Disegno(4);
      // The point 300,0 lies outside the frame and is refused with a message, after which 120,-170
      // is accepted.
      Risposte("ESC", "300,0", "120,-170");
      Finestre(new[] { "textNome=P1" });
      CDPrSez1Command.Start(SHORT);
      Assert.Contains("Il punto deve essere interno al cartiglio!", string.Join("|", messaggi));
      CadEntity s = Sezioni(RR).Single();
      Punti(s, 120, -200, 120, -150);

      // The custom layer checks that editing keeps the same entity together with its properties.
      s.Layer = "MIO";
      Risposte(s.Handle);
      Finestre(new[] { "textProg=80" });
      CDPrSez1Command.Start(FULL);
      Assert.Same(s, Sezioni(RR).Single());
      Assert.Equal("MIO", s.Layer);
      // The name from the first run is kept, and only the station changes, to 80.
      Assert.Equal("P1", s.XData[RR][1].GetStringa());
      Punti(s, 80, -200, 80, -150);
    }
  }
}
