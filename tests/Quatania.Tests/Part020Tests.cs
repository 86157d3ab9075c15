using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDChartElements;
using Quatania.CDChartGDI;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;
using Quatania.Rotatorie3D;
using Quatania.Rotatorie3DApp;
using Xunit;

namespace Quatania.Tests
{
  public class Part020Tests : IDisposable
  {
    private const string RO = "CD-CIVIL_DESIGN-CD-RO";
    private const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;
    private readonly List<string> messaggi = new List<string>();
    private readonly Queue<Action<Form>> dialoghi = new Queue<Action<Form>>();
    private readonly Timer timer = new Timer { Interval = 50 };
    private CadEntity interno, esterno, linea;

    // ai messaggi risponde OK annotandoli; agli altri dialoghi (non di attesa) nell'ordine
    public Part020Tests()
    {
      timer.Tick += (s, e) =>
      {
        Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.IsHandleCreated && x.Visible && x.Modal && !(x is WaitForm));
        if (f == null)
          return;
        FieldInfo testo = f.GetType().GetField("msgbox_text", NP);
        if (testo != null)
        {
          messaggi.Add((string)testo.GetValue(f));
          f.DialogResult = DialogResult.OK;
        }
        else if (dialoghi.Count > 0)
          dialoghi.Dequeue()(f);
      };
      timer.Start();
    }

    public void Dispose()
    {
      timer.Dispose();
      foreach (Rot3DForm f in Application.OpenForms.OfType<Rot3DForm>().Where(x => x.IsHandleCreated).ToList())
        f.Close();
    }

    // anelli dodecagonali di raggio 15 (quota 100) e 25 (quota 100.5) e una linea qualunque
    private void Disegno()
    {
      CadDrawing.Current = new CadDrawing();
      interno = Anello(15, 1000, "Anello interno", 100.0);
      esterno = Anello(25, 2000, "Anello esterno", 100.5);
      CADDatoArrayMgd d = new CADDatoArrayMgd();
      d.Add(10, new Point3DMgd(50, 0, 0));
      d.Add(10, new Point3DMgd(60, 0, 0));
      linea = CadDrawing.Current.NuovaEntita(10020, d);
    }

    private static CadEntity Anello(double r, int codice, string descrizione, double quota)
    {
      CADDatoArrayMgd d = new CADDatoArrayMgd();
      d.Add(70, 1);
      for (int i = 0; i < 12; i++)
        d.Add(10, new Point3DMgd(r * Math.Cos(Math.PI * i / 6), r * Math.Sin(Math.PI * i / 6), 0));
      CadEntity e = CadDrawing.Current.NuovaEntita(10022, d);
      CADDatoArrayMgd x = new CADDatoArrayMgd();
      x.Add(1070, 5040);
      x.Add(1000, "Rot1");
      x.Add(1070, codice);
      x.Add(1000, descrizione);
      x.Add(1040, quota);
      e.XData[RO] = x;
      return e;
    }

    private static void Risposte(params string[] righe)
    {
      Queue<string> q = new Queue<string>(righe);
      CadInput.Sorgente = () => q.Count > 0 ? q.Dequeue() : "ESC";
    }

    private static Rot3DForm Form()
    {
      object main = typeof(Rotatorie3DMain).GetField("_rotMain", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
      return (Rot3DForm)typeof(Rotatorie3DMain).GetField("_rotForm", NP).GetValue(main);
    }

    private static T Campo<T>(Rot3DForm f, string nome)
    {
      return (T)typeof(Rot3DForm).GetField(nome, NP).GetValue(f);
    }

    // il ciglio 3D disegnato per l'anello
    private static CadEntity Ciglio3D(CadEntity anello)
    {
      return CadDrawing.Current.Entita.Where(e => !e.Cancellata && e.Tipo == 10023 && e.XData.ContainsKey(RO)
        && e.XData[RO][2].GetEntityID() is CadEntityID id && id.Entita == anello).Single();
    }

    private static double[] Quote(CadEntity e)
    {
      return e.Punti().Select(p => Math.Round(p.z, 3)).ToArray();
    }

    private Rot3DForm Apri(string ciglio = "Anello interno")
    {
      Disegno();
      Risposte(interno.Handle);
      Rotatorie3DMain.Start();
      Rot3DForm f = Form();
      Campo<ComboBox>(f, "comboBoxCigli").SelectedItem = ciglio;
      return f;
    }

    // scrive il valore nella cella come l'utente: modifica e conferma
    private static void Scrivi(DataGridView g, int riga, int colonna, string valore)
    {
      g.CurrentCell = g.Rows[riga].Cells[colonna];
      g.BeginEdit(true);
      g.EditingControl.Text = valore;
      g.EndEdit();
    }

    [Fact]
    public void Cdro3dDisegnaICigli3DDopoUnaSceltaNonValidaENonRiparteConIlFormAperto()
    {
      Disegno();
      Risposte(linea.Handle, interno.Handle);
      Rotatorie3DMain.Start();
      Assert.Equal(new[] { "Entità selezionata non valida: selezionare il blocco o l'anello della rotatoria" }, messaggi);
      Rot3DForm f = Form();
      Assert.True(f.Visible);
      Assert.Equal("Rotatoria 3D - Rot1", f.Text.Substring(f.Text.Length - 19));
      Assert.Equal(new[] { "Anello interno", "Anello esterno" }, Campo<ComboBox>(f, "comboBoxCigli").Items.Cast<string>());
      Assert.All(Quote(Ciglio3D(interno)), z => Assert.Equal(100, z));
      Assert.Equal(13, Ciglio3D(esterno).Punti().Count);
      Assert.All(Quote(Ciglio3D(esterno)), z => Assert.Equal(100.5, z));

      Rotatorie3DMain.Start();
      Assert.Equal("Comando già attivo", messaggi.Last());
      Assert.Equal(2, CadDrawing.Current.Entita.Count(e => e.Tipo == 10023));
    }

    [Fact]
    public void UnVerticeAggiuntoNellaGrigliaCambiaLeQuoteDelCiglio3D()
    {
      Rot3DForm f = Apri();
      DataGridView g = Campo<CDGridControl>(f, "_gridPuntiVertice").DataGridView1;
      Scrivi(g, 0, 0, "0");
      Scrivi(g, 0, 1, "100");
      Scrivi(g, 1, 0, (94.2477796 / 2).ToString());
      Scrivi(g, 1, 1, "101");
      Assert.Equal(3, g.Rows.Count);
      // il dodecagono di raggio 15 è lungo 12 * 7.7646 = 93.175: a metà vale 101 e poi resta
      double[] z = Quote(Ciglio3D(interno));
      Assert.Equal(100, z[0]);
      Assert.Equal(Math.Round(100 + 7.76457 / 47.12389, 3), z[1]);
      Assert.Equal(101, z.Last());
      // la verifica segue: un punto di riferimento a metà
      DataGridView v = Campo<CDGridControl>(f, "_gridPuntiVerifica").DataGridView1;
      Scrivi(v, 0, 0, "10");
      Scrivi(v, 0, 1, "100.5");
      Assert.Equal(Math.Round(100 + 10 / 47.12389 - 100.5, 3).ToString("F3"), v.Rows[0].Cells[3].Value);
      // Canc toglie il vertice e il ciglio torna piano a 100
      g.CurrentCell = g.Rows[1].Cells[0];
      typeof(DataGridView).GetMethod("OnKeyDown", NP).Invoke(g, new object[] { new KeyEventArgs(Keys.Delete) });
      Assert.Equal(2, g.Rows.Count);
      Assert.All(Quote(Ciglio3D(interno)), q => Assert.Equal(100, q));
    }
  }
}
