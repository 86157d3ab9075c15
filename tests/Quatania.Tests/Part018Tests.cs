/*
 * Tests for the point cloud clearance command, the binary PLY loader and the PLY export options
 * dialog. A WinForms timer polls the open forms and handles each newly visible one once through
 * BeginInvoke. A form that MessaggiMono.Testo recognises as a message is recorded in messaggi and
 * closed with OK; any other form goes to the finestra delegate the test set before starting the
 * command. Prepara rebuilds the drawing, writes an xyz cloud and queues the command-line answers
 * that CadInput.Sorgente hands out one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using PointCloudForm;
using PointCloudForm.Loader_pc;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;
using Xunit;

namespace Quatania.Tests
{
  public class Part018Tests : IDisposable
  {
    /// <summary>
    /// Message texts in the order they appeared; tests assert it is empty or holds exactly the
    /// expected warning.
    /// </summary>
    private readonly List<string> messaggi = new List<string>();
    /// <summary>
    /// Add returns false for a form already seen, so each form is handed on only once even though
    /// the timer keeps firing while it is open.
    /// </summary>
    private readonly HashSet<Form> viste = new HashSet<Form>();
    /// <summary>
    /// A System.Windows.Forms timer, so Tick runs on the UI thread and keeps firing inside the
    /// command's modal loops.
    /// </summary>
    private readonly Timer timer = new Timer { Interval = 100 };
    /// <summary>
    /// Must be assigned before the command opens its window; a null delegate here throws on the
    /// first non-message form.
    /// </summary>
    private Action<Form> finestra;
    private readonly string dir = Path.Combine(Path.GetTempPath(), "nuvola018");

    // le finestre nuove passano una volta, fuori dal Tick: la finestra della sagoma a finestra(),
    // i messaggi di Mono annotati e chiusi
    public Part018Tests()
    {
      timer.Tick += (s, e) =>
      {
        // ToList takes a snapshot, because the handlers open and close forms and would otherwise
        // change OpenForms while it is being enumerated.
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
          if (f.Visible && f.IsHandleCreated && viste.Add(f))
            f.BeginInvoke(new Action(() =>
            {
              string t = MessaggiMono.Testo(f);
              if (t != null)
              {
                messaggi.Add(t);
                f.DialogResult = DialogResult.OK;
              }
              else
                finestra(f);
            }));
      };
      timer.Start();
      // Recreated for each test so Section3D files from earlier runs do not inflate the file
      // count.
      if (Directory.Exists(dir))
        Directory.Delete(dir, true);
      Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
      timer.Dispose();
    }

    /// <summary>
    /// xy pairs become group 10 vertices at z 0. xdata[0] is the application name and the rest are
    /// typed by runtime type: int as 1070, double as 1040, anything else cast to string as 1000.
    /// XData is attached only when at least one value follows the name, so the section outline gets
    /// none.
    /// </summary>
    private static CadEntity Entita(int tipo, double[] xy, params object[] xdata)
    {
      CADDatoArrayMgd d = new CADDatoArrayMgd();
      for (int i = 0; i < xy.Length; i += 2)
        d.Add(10, new Point3DMgd(xy[i], xy[i + 1], 0));
      CadEntity e = CadDrawing.Current.NuovaEntita(tipo, d);
      CADDatoArrayMgd x = new CADDatoArrayMgd();
      foreach (object o in xdata.Skip(1))
        if (o is int i) x.Add(1070, i); else if (o is double r) x.Add(1040, r); else x.Add(1000, (string)o);
      if (xdata.Length > 1)
        e.XData[(string)xdata[0]] = x;
      return e;
    }

    // tracciato lungo x da 0 a 100 poi a (200,100); profilo da quota 100 con pendenza 1/20;
    // sezione tipo 4 x 4 con l'asse in (500,0); nuvola lungo il tracciato fino a x 60, un punto a
    // metro (x 0.5, 1.5, ...) a y -3, 0, 3 e quota profilo + 1 e + 5, colore 10,20,30; le risposte del comando
    // (i limiti "0;abc" rifiutati e chiesti di nuovo)
    private string Prepara(string colori)
    {
      CadDrawing.Current = new CadDrawing();
      // Alignment running from (0,0) to (100,0) and then to (200,100).
      CadEntity asse = Entita(10022, new[] { 0.0, 0, 100, 0, 200, 100 }, "CD-CIVIL_DESIGN-CD-PD", 5001, "Asse 1", "T1", 0.0);
      // Profile from elevation 100 at 0 to 110 at 200, a slope of 10/200 = 1/20.
      CadEntity prof = Entita(10022, new[] { 0.0, 100, 200, 110 }, "CD-CIVIL_DESIGN-CD-RR", 5031);
      CadEntity sez = Entita(10022, new[] { 498.0, 0, 502, 0, 502, 4, 498, 4 });
      StringBuilder sb = new StringBuilder("x y z r g b\n");
      // x takes 0.5, 1.5 ... 59.5 (60 values) with 3 offsets and 2 heights, 360 points in all. z =
      // 100 + x/20 + h keeps every point at 1 or 5 above the profile.
      for (double x = 0.5; x <= 60; x++)
        foreach (int y in new[] { -3, 0, 3 })
          foreach (int h in new[] { 1, 5 })
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2} 10 20 30\n", x, y, 100 + x / 20.0 + h);
      string file = Path.Combine(dir, "nuvola.xyz");
      File.WriteAllText(file, sb.ToString());
      // The order must match the command's prompts: alignment, profile, section, section axis,
      // cloud file, station step 2, the two range answers, then the colour mode passed by the
      // test.
      Queue<string> q = new Queue<string>(new[] { asse.Handle, prof.Handle, sez.Handle, "500,0", file, "2", "0;abc", "0;1.2", colori });
      // Returns null once the queue is empty.
      CadInput.Sorgente = () => q.Count > 0 ? q.Dequeue() : null;
      return file;
    }

    private static T Ctl<T>(Control f, string nome) where T : Control
    {
      // Searches recursively and takes the first match; a missing name throws
      // IndexOutOfRangeException.
      return (T)f.Controls.Find(nome, true)[0];
    }

    private static void Calcola(Form f, string da, string a, bool salva)
    {
      Ctl<TextBox>(f, "textBox_inichain").Text = da;
      Ctl<TextBox>(f, "textBox_endchain").Text = a;
      Ctl<CheckBox>(f, "checkBox_sec3d").Checked = salva;
      Ctl<Button>(f, "button_calc").PerformClick();
    }

    private static DrawPt Punto(ArrayList l, double x, double y)
    {
      // Nearest point by Manhattan distance; OrderBy is stable, so ties go to the earlier point in
      // the list.
      return l.Cast<DrawPt>().OrderBy(p => Math.Abs(p._x - x) + Math.Abs(p._y - y)).First();
    }

    [Fact]
    public void CalcolaLeSezioniColoraLeFasceScorreESalva()
    {
      Prepara("F");
      int lunga = 0;
      ArrayList prima = null, terza = null;
      string prog = "";
      finestra = f =>
      {
        // Range 10..30 with the queued step of 2 gives 11 stations, and 3D sections are saved.
        Calcola(f, "10", "30", true);
        lunga = Ctl<UserControlCleImg>(f, "userControlCleImg1").PtDrawList.Count;
        UserControlSectionImg sv = f.Controls.OfType<UserControlSectionImg>().First();
        prima = sv.PtDrawList;
        TrackBar tb = Ctl<TrackBar>(f, "trackBar1");
        // Minimum + 2 is the third station: 10, 12, 14, hence progressive "14".
        tb.Value = tb.Minimum + 2;
        terza = sv.PtDrawList;
        prog = Ctl<TextBox>(f, "textBox_curprog").Text;
        f.Close();
      };
      ClearanceCommand.Start(0);

      // 11 stazioni da 10 a 30, ognuna con i punti entro 3 m (band 2 x 1.5): 6 x 6 punti
      Assert.Equal(11 * 36, lunga);
      Assert.Equal(36, prima.Count);
      Assert.Equal("14", prog);
      // Each station gets its own point list, so scrolling replaces the list rather than refilling
      // it.
      Assert.NotSame(prima, terza);
      // a sinistra (y 3) x -3; dentro la sagoma rosso, fuori a meno di 1.2 arancio, oltre giallo
      Assert.Equal(Color.Red.ToArgb(), Punto(prima, 0, 1)._col.ToArgb());
      Assert.Equal(Color.Orange.ToArgb(), Punto(prima, 0, 5)._col.ToArgb());
      Assert.Equal(Color.Orange.ToArgb(), Punto(prima, 3, 1)._col.ToArgb());
      Assert.Equal(Color.Yellow.ToArgb(), Punto(prima, -3, 5)._col.ToArgb());
      Assert.Equal(Color.Red.ToArgb(), Punto(terza, 0, 1)._col.ToArgb());

      // One drawing per station, each named from the cloud file plus the chainage, such as
      // nuvola_10.dwg.
      string[] dwg = Directory.GetFiles(Path.Combine(dir, "Section3D"), "*.dwg");
      Assert.Equal(11, dwg.Length);
      CadDrawing s = CadDrawing.Load(Path.Combine(dir, "Section3D", "nuvola_10.dwg"));
      Assert.Equal(36, s.Entita.Count(e => e.Tipo == 10029));
      Assert.Empty(messaggi);
    }

    [Fact]
    public void ColoriDellaNuvolaEIntervalloOltreLaFine()
    {
      Prepara("N");
      ArrayList sezione = null;
      finestra = f =>
      {
        // A range past the end of the alignment shows the warning and computes nothing; the second
        // call then runs normally.
        Calcola(f, "500", "510", false);
        Calcola(f, "20", "22", false);
        sezione = f.Controls.OfType<UserControlSectionImg>().First().PtDrawList;
        f.Close();
      };
      ClearanceCommand.Start(0);
      Assert.Equal(new[] { "Intervallo di calcolo non corretto. Calcolo non eseguito." }, messaggi);
      Assert.Equal(36, sezione.Count);
      // With colour mode "N" every point keeps the cloud's own colour 10,20,30 instead of a band
      // colour.
      Assert.All(sezione.Cast<DrawPt>(), p => Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), p._col.ToArgb()));
    }

    [Fact]
    public void NuvolaPlyBinaria()
    {
      string file = Path.Combine(dir, "n.ply");
      using (BinaryWriter w = new BinaryWriter(File.Create(file)))
      {
        // The header declares 2 vertices with float x and y, a double z and three uchar colours,
        // plus an empty face element that the loader has to skip.
        w.Write(Encoding.ASCII.GetBytes("ply\nformat binary_little_endian 1.0\nelement vertex 2\nproperty float x\nproperty float y\nproperty double z\nproperty uchar red\nproperty uchar green\nproperty uchar blue\nelement face 0\nproperty list uchar int vertex_indices\nend_header\n"));
        foreach (var p in new[] { new[] { 1f, 2f, 3f }, new[] { 50f, 0f, 1f } })
        {
          w.Write(p[0]); w.Write(p[1]); w.Write((double)p[2]);
          w.Write((byte)200); w.Write((byte)100); w.Write((byte)50);
        }
      }
      Assert.Equal(2, PointCloudClearance.CClearance.LoadPointCloudMgd(file));
      Assert.True(PointCloudClearance.CClearance.HasColors);
      ArrayList l = new ArrayList();
      // Of the two points only (1,2,3) is returned. l receives x, y and z as doubles and the
      // colours widened to ushort.
      Assert.Equal(1, new PointCloudClearance.CClearance().GetModelPointNearPolyMgd(new[] { 0.0, 0, 0 }, new[] { 2.0, 2, 0 }, 0.5, new[] { 0.0, 2, 0 }, new[] { 2.0, 2, 0 }, l, true));
      Assert.Equal(new object[] { 1.0, 2.0, 3.0, (ushort)200, (ushort)100, (ushort)50 }, l.ToArray());
    }

    [Fact]
    public void OpzioniEsportazionePly()
    {
      finestra = f =>
      {
        // The handler picks the numeric option and pixy compliance, then closes with btnNo.
        Ctl<RadioButton>(f, "rb_numeric").Checked = true;
        Ctl<CheckBox>(f, "pixyFileCompliance").Checked = true;
        Ctl<Button>(f, "btnNo").PerformClick();
      };
      using (LabeledMessageBox m = new LabeledMessageBox())
      {
        Assert.Equal(DialogResult.OK, m.ShowDialog());
        // Even though btnNo was clicked, the dialog returns OK. The numeric option reads back as
        // IsBinary and disables the coordinate precision control.
        Assert.True(m.IsBinary && m.IsPixyCompliant);
        Assert.False(Ctl<NumericUpDown>(m, "coordinatePrecisionUpDown").Enabled);
      }
    }
  }
}
