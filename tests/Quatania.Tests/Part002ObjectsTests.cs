/*
 * Tests placing catalog objects on points, blocks and pairs of rail polylines, computing cut and
 * fill volumes of meshes against a DTM, and creating or deleting the 3D objects of the
 * section-model groups. The helpers build entities in CadDrawing.Current from code,value pairs.
 * Tests answer prompts through Bim.Risposte, forms through Bim.AllApertura, and message boxes
 * through either Bim.Risponde or Bottoni, which clicks the boxes as they appear. Each test runs
 * one or two Program commands. It then checks the entities left on the BIM layers, their xdata and
 * their first vertices, formatted with Str.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CDBIMUTILS;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;
using Xunit;

namespace Quatania.Tests
{
  // 002: point objects, volumes, 3D objects of the section model
  public class Part002ObjectsTests : IDisposable
  {
    public Part002ObjectsTests() { Bim.Ripristina(); }
    public void Dispose() { Bim.Ripristina(); }

    /// <summary>
    /// Each value is handled by its runtime type: double[] gives a point from its first three
    /// items, double a real and string a text. Anything else is cast to a nested CADDatoArrayMgd,
    /// so an int value throws InvalidCastException.
    /// </summary>
    private static CadEntity E(int tipo, string layer, params object[] dati)
    {
      var d = new CADDatoArrayMgd();
      d.Add(8, layer);
      for (int i = 0; i < dati.Length; i += 2)
      {
        if (dati[i + 1] is double[] p) d.Add((int)dati[i], new Point3DMgd(p[0], p[1], p[2]));
        else if (dati[i + 1] is double r) d.Add((int)dati[i], r);
        else if (dati[i + 1] is string s) d.Add((int)dati[i], s);
        else d.Add((int)dati[i], (CADDatoArrayMgd)dati[i + 1]);
      }
      return CadDrawing.Current.NuovaEntita(tipo, d);
    }

    // the message boxes, one after the other, answered with these buttons
    private static void Bottoni(params string[] testi)
    {
      // A Windows Forms timer ticks on the UI thread, so it still fires while a modal message box
      // runs its own loop. Every 50 ms it looks for an open, visible form whose type name contains
      // MessageBox.
      var t = new Timer { Interval = 50 };
      Form ultimo = null;
      int n = 0;
      t.Tick += (s, e) =>
      {
        // ultimo stops the box just answered from being clicked again while it closes, so each
        // text answers a different box in order.
        Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.IsHandleCreated && x.Visible && x != ultimo && x.GetType().Name.Contains("MessageBox"));
        if (f == null)
          return;
        ultimo = f;
        // The button is chosen by its text; if none matches, First throws inside the tick.
        Bim.Tutti(f).OfType<Button>().First(b => b.Text == testi[n]).PerformClick();
        if (++n == testi.Length)
          t.Stop();
      };
      t.Start();
    }

    private static double[] P(double x, double y, double z) { return new[] { x, y, z }; }

    private static CADDatoArrayMgd Faccia(params double[][] punti)
    {
      var f = new CADDatoArrayMgd();
      // Every vertex uses code 10; the array becomes one face when it is added under code 94.
      foreach (var p in punti) f.Add(10, new Point3DMgd(p[0], p[1], p[2]));
      return f;
    }

    private static CadEntity[] Nuove(string layer)
    {
      return CadDrawing.Current.Entita.Where(e => !e.Cancellata && e.Layer == layer).ToArray();
    }

    /// <summary>
    /// This returns the first vertex of the first code-94 face, which the tests use to check
    /// placement.
    /// </summary>
    private static Point3DMgd Primo(CadEntity mesh) { return mesh.Trova(94).GetArray()[0].GetPunto(); }

    private static CadEntity Punto(string codice, double rot)
    {
      var a = new CADDatoArrayMgd();
      a.Add(2, "PUNTO5"); a.Add(1, codice); a.Add(8, "0");
      // This inserts block CD-PX-PUNTO at (20,0,2) with rotation rot under code 50. Code 66 holds
      // the attribute PUNTO5, set to codice.
      return E(10032, "CD-PX-C-PUNTO", 2, "CD-PX-PUNTO", 10, P(20, 0, 2), 50, rot, 66, a);
    }

    private static void Scelta(string radio, string combo, string voce)
    {
      // The handler is registered for the next FormInsert3dobj: the radio button picks the mode
      // and the combo item picks the object or attribute.
      Bim.AllApertura<FormInsert3dobj>(f =>
      {
        Bim.C<RadioButton>(f, radio).Checked = true;
        Bim.C<ComboBox>(f, combo).SelectedItem = voce;
        Bim.Ok(f);
      });
    }

    [Fact]
    public void OggettoSceltoSuPuntiEBlocchiRuotati()
    {
      CadEntity punto = E(10029, "PUNTI", 10, P(10, 5, 1));
      CadEntity blocco = Punto("", Math.PI / 2);
      Bim.Risposte(punto.Handle + " " + blocco.Handle);
      Scelta("rb_oggetto", "cb_oggetti", "PALO");
      Program.CDInsert3DObj();

      CadEntity[] pali = Nuove("BIM_ARREDO");
      Assert.Equal(2, pali.Length);
      // For the point at (10,5,1), the object's first corner sits at offset (-0.15,-0.15).
      Assert.Equal("9.85 4.85 1", Str(Primo(pali[0])));
      Assert.Equal("20.15 -0.15 2", Str(Primo(pali[1])));  // (-0.15,-0.15) turned by 90°
      // No new insert of type 10032 is added; the single one is the source block.
      Assert.Single(CadDrawing.Current.Entita, e => e.Tipo == 10032 && !e.Cancellata);
    }

    [Fact]
    public void OggettoDalCodiceDelPuntoSoloSeNotoAlCatalogo()
    {
      CadEntity noto = Punto("CIPPO", 0);
      CadEntity ignoto = Punto("LAMPIONE", 0);
      Bim.Risposte(noto.Handle + " " + ignoto.Handle);
      Scelta("rb_attributo", "cb_attributo", "Codice (PUNTO5)");
      Program.CDInsert3DObj();

      // LAMPIONE is not in the catalog, so only the CIPPO point yields an object.
      CadEntity cippo = Assert.Single(Nuove("BIM_ARREDO"));
      // With rotation 0, the CIPPO corner sits at offset (-0.2,-0.1) from (20,0,2).
      Assert.Equal("19.8 -0.1 2", Str(Primo(cippo)));
    }

    [Fact]
    public void TraversineTraDuePolilineeOVerticiDiversiSegnalati()
    {
      CadEntity sx = E(10023, "BINARI", 10, P(0, 0, 0), 10, P(0, 1, 0));
      CadEntity dx = E(10023, "BINARI", 10, P(1.5, 0, 0.15), 10, P(1.5, 1, 0.15));
      Bim.Risposte(sx.Handle, dx.Handle);
      Scelta("rb_speciale", "cb_speciali", "TRAVERSINA");
      Program.CDInsert3DObj();
      CadEntity[] trav = Nuove("BIM_TRAVERSINE");
      // There is one sleeper for each of the two vertex pairs.
      Assert.Equal(2, trav.Length);
      // bottom face corner (-1.3,-0.13,-0.2), tilted up towards the right rail, at the midpoint
      Assert.Equal("-0.5236 0.87 -0.2534", Str(Primo(trav[1]), "0.####"));

      CadEntity corta = E(10023, "BINARI", 10, P(1.5, 0, 0));
      string msg = null;
      Bim.Risposte(sx.Handle, corta.Handle);
      Scelta("rb_speciale", "cb_speciali", "TRAVERSINA");
      Bim.Risponde("OK", t => msg = t);
      Program.CDInsert3DObj();
      Assert.Equal("Le polilinee devono avere lo stesso numero di vertici!", msg);
      // The mismatch adds nothing; the two sleepers from before remain.
      Assert.Equal(2, Nuove("BIM_TRAVERSINE").Length);

      // rails along x, the right one 1.5 m towards -y and 0.5 m lower: the sleeper falls towards it
      sx = E(10023, "BINARI", 10, P(0, 0, 2), 10, P(1, 0, 2));
      dx = E(10023, "BINARI", 10, P(0, -1.5, 1.5), 10, P(1, -1.5, 1.5));
      Bim.Risposte(sx.Handle, dx.Handle);
      Scelta("rb_speciale", "cb_speciali", "TRAVERSINA");
      Program.CDInsert3DObj();
      var v = Nuove("BIM_TRAVERSINE")[2].Dati.Where(d => d.Tipo == 94).SelectMany(d => d.GetArray().Select(x => x.GetPunto())).ToList();
      // Vertices past the midline y = -0.75 belong to the right end, and their highest z must be
      // below that of the left end.
      Assert.True(v.Where(p => p.y < -0.75).Max(p => p.z) < v.Where(p => p.y > -0.75).Max(p => p.z));
    }

    private static string Str(Point3DMgd p, string f = "0.###")
    {
      // The invariant culture keeps the decimal separator a dot whatever the machine's locale.
      return string.Join(" ", new[] { p.x, p.y, p.z }.Select(v => v.ToString(f, System.Globalization.CultureInfo.InvariantCulture)));
    }

    [Fact]
    public void VolumiCalcolatiSulDtmERiportati()
    {
      CadEntity f1 = E(10024, "DTM", 10, P(0, 0, 0), 11, P(10, 0, 0), 12, P(10, 10, 0), 13, P(10, 10, 0));
      E(10024, "DTM", 10, P(0, 0, 0), 11, P(10, 10, 0), 12, P(0, 10, 0), 13, P(0, 10, 0));
      CadEntity mesh = E(10044, "BIM_PIATTAFORMA",
        94, Faccia(P(2, 2, 0), P(4, 2, 2), P(4, 4, 2), P(2, 4, 0)),          // fill: 1 m on 4 m²
        94, Faccia(P(6, 2, -0.5), P(8, 2, -0.5), P(8, 4, -0.5), P(6, 4, -0.5)), // cut: 0.5 m on 4 m²
        94, Faccia(P(2, 6, 0), P(4, 6, 0), P(4, 8, 0), P(2, 8, 0)),          // neutral
        94, Faccia(P(2, 2, -5), P(2, 4, -5), P(4, 4, -5), P(4, 2, -5)));     // downward: not used
      Bim.Risposte("", f1.Handle, mesh.Handle);
      Program.CDBimVol();
      CadEntity[] vol = Nuove("CD-VOLUMI");
      // The sloped face averages 1 m over 4 m², giving 4 of fill. The face 0.5 below gives 2 of
      // cut, the flat face gives 0, and the downward face yields no entity.
      Assert.Equal(new[] { "Mesh|" + mesh.Handle + "|DTM|DTM|Tipo|Sterro|Volume|2|Area|4", "Mesh|" + mesh.Handle + "|DTM|DTM|Tipo|Riporto|Volume|4|Area|4",
                           "Mesh|" + mesh.Handle + "|DTM|DTM|Tipo|Neutro|Volume|0|Area|4" }, vol.Select(v => Bim.Xd(v, "CD_BIM_VOLUME")));

      DataGridView g = null;
      Bim.Risposte("i", string.Join(" ", vol.Select(v => v.Handle)));
      // The grid is read inside the handler and the form is closed, so the command can return.
      Bim.AllApertura<FormReportVolumi>(f => { g = Bim.C<DataGridView>(f, "griglia"); f.Close(); });
      Program.CDBimVol();
      Assert.Equal(new[] { "DTM", "4.000", "2.000", "4.000", "4.000", "4.000" }, g.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value));
    }

    [Fact]
    public void MeshFuoriDalDtmEvidenziataEPrecedentiCancellati()
    {
      CadEntity f1 = E(10024, "DTM", 10, P(0, 0, 0), 11, P(10, 0, 0), 12, P(10, 10, 0), 13, P(10, 10, 0));
      CadEntity vecchio = E(10044, "CD-VOLUMI");
      // This volume entity stands for an earlier run and is marked only by its CD_BIM_VOLUME
      // xdata.
      Bim.XData(vecchio, "CD_BIM_VOLUME", "Mesh");
      CadEntity mesh = E(10044, "BIM_PIATTAFORMA", 94, Faccia(P(20, 0, 1), P(30, 0, 1), P(30, 10, 1)));
      Bim.Risposte("", f1.Handle, mesh.Handle);
      // Yes answers the first box and OK the second. The mesh at x 20 to 30 lies off the DTM
      // triangle.
      Bottoni("Yes", "OK");
      Program.CDBimVol();
      Assert.True(vecchio.Cancellata);
      // Colour 200 marks the mesh that lies outside the DTM.
      Assert.Equal(200, mesh.Trova(62).GetIntero());
      Assert.Empty(Nuove("CD-VOLUMI"));
    }

    // two groups of the section model along the alignment "Asse 1" (internal name T1)
    private static void Modello()
    {
      foreach (var l in new[] { "3D_PAVIMENTAZIONE", "3D_CORDOLO" })
      {
        var c = new CADDatoArrayMgd();
        c.Add(62, 5);
        CADFactory.GetTableUtils().AddLayer(out ILayerIDMgd lid, l, c);
        foreach (double prog in new[] { 100.0, 120.0 })
          Bim.XData(E(10024, l, 10, P(prog, 0, 0), 11, P(prog + 20, 0, 0), 12, P(prog + 20, 5, 0), 13, P(prog + 20, 5, 0)),
                    "CD-C_SEZAUT3DT1", 1, "CORPO", prog, 1, prog);
      }
      Bim.XData(E(10022, "ASSE", 10, P(0, 0, 0), 10, P(200, 0, 0)), "CD-CIVIL_DESIGN-CD-PD", 5001, "Asse 1", "T1", 0.0);
    }

    [Fact]
    public void OggettiDelModelloCreatiPerIGruppiScelti()
    {
      Modello();
      foreach (string rete in new[] { "Rete A", "Rete B" })
        Bim.XData(E(10022, "CD-RISERVATO", 10, P(0, 0, 0), 10, P(1, 0, 0)), "CD-C_SEWER_IMPOSTAZIONI", 1, rete);
      string[] reti = null;
      Bim.AllApertura<FormProject3DObj>(f =>
      {
        reti = Bim.C<CheckedListBox>(f, "lb_reti").Items.Cast<string>().ToArray();
        var lb = Bim.C<CheckedListBox>(f, "lb_gruppi");
        // CORDOLO is unchecked, so only the PAVIMENTAZIONE group is built.
        lb.SetItemChecked(lb.Items.IndexOf("3D_CORDOLO"), false);
        Bim.Ok(f);
      });
      string esito = null;
      // The progress form is read and closed from its handler so the command can finish.
      Bim.AllApertura<FormCreating3DObj>(f => { esito = Bim.C<Label>(f, "lbl_esito").Text; f.Close(); });
      Program.ProjectTo3DObj();
      Assert.Equal(new[] { "Rete A", "Rete B" }, reti);
      Assert.Equal("Oggetti 3D creati: 1 di 1", esito);
      CadEntity obj = Assert.Single(Nuove("BIM_3D_PAVIMENTAZIONE"));
      Assert.Equal("0|20|0||{|Asse 1|}", Bim.Xd(obj, "CD_BIM"));
      Assert.Empty(Nuove("BIM_3D_CORDOLO"));
    }

    [Fact]
    public void EliminazioneTogliGliOggettiDeiGruppiScelti()
    {
      Modello();
      CadEntity pav = Bim.Oggetto(10044, "BIM_3D_PAVIMENTAZIONE", 0, 20);
      CadEntity altroAsse = Bim.Oggetto(10044, "BIM_3D_PAVIMENTAZIONE", 0, 20);
      CadEntity cordolo = Bim.Oggetto(10044, "BIM_3D_CORDOLO", 0, 20);
      // Index 5 of CD_BIM holds the alignment name, which ties each object to Asse 1 or Asse 2.
      pav.XData["CD_BIM"][5].Set("Asse 1");
      altroAsse.XData["CD_BIM"][5].Set("Asse 2");
      cordolo.XData["CD_BIM"][5].Set("Asse 1");
      Bim.AllApertura<FormProject3DObj>(f =>
      {
        var lb = Bim.C<CheckedListBox>(f, "lb_gruppi");
        lb.SetItemChecked(lb.Items.IndexOf("3D_CORDOLO"), false);
        Bim.C<CheckBox>(f, "ck_elimina").Checked = true;
        Bim.Ok(f);
      });
      Bottoni("OK");
      Program.ProjectTo3DObj();
      Assert.True(pav.Cancellata);
      // Only an object that is both on Asse 1 and in a checked group is deleted.
      Assert.False(altroAsse.Cancellata || cordolo.Cancellata);
    }
  }
}
