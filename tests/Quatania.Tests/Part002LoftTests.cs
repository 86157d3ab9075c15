/*
 * Tests the commands that turn 3D faces into meshes and solids, loft closed sections or the
 * sections of an alignment, and sweep a section along a path. Each test builds entities in
 * CadDrawing.Current through the static helpers, passes prompt answers to Bim.Risposte and form
 * handlers to Bim.AllApertura, and runs one Program command. It then checks the new entities,
 * their layer records, their CD_BIM xdata and the area and volume that ModelingUtils measures. The
 * helpers return handles, which the tests join with spaces to answer a selection prompt. The
 * drawing is static shared state, so every test is bracketed by Bim.Ripristina.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CDBIMUTILS;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;
using Xunit;

namespace Quatania.Tests
{
  public class Part002LoftTests : IDisposable
  {
    /// <summary>
    /// xUnit builds a new instance for each test, so Bim.Ripristina runs before and after every
    /// test in this class.
    /// </summary>
    public Part002LoftTests() { Bim.Ripristina(); }
    public void Dispose() { Bim.Ripristina(); }

    /// <summary>
    /// This is read on every access, so when a test assigns CadDrawing.Current, as
    /// FacceDiUnDisegnoLettoMesh does, the helpers work on the new drawing.
    /// </summary>
    private static CadDrawing Db => CadDrawing.Current;

    private static void Layer(string nome, params object[] dati)
    {
      // The record is filled from dati read as code,value pairs of ints, so Layer("3D_A", 62, 4)
      // stores 4 under code 62. An odd count of values throws on dati[i + 1].
      CadTableRecord r = Db.AggiungiRecord(CadDrawing.LAYER_TABLE, nome);
      for (int i = 0; i < dati.Length; i += 2)
        r.Dati.Add((int)dati[i], (int)dati[i + 1]);
    }

    // entità con i punti x,y,z
    private static CadEntity E(int tipo, string layer, params double[] xyz)
    {
      CADDatoArrayMgd d = new CADDatoArrayMgd();
      d.Add(8, layer);
      for (int i = 0; i < xyz.Length; i += 3)
        d.Add(tipo == 10024 ? 10 + i / 3 : 10, new Point3DMgd(xyz[i], xyz[i + 1], xyz[i + 2]));
      return Db.NuovaEntita(tipo, d);
    }

    private static CadEntity Faccia(string layer, params double[] xyz)
    {
      // The last corner is repeated, so three points give the corners 10 to 13 with the fourth
      // equal to the third.
      return E(10024, layer, xyz.Concat(xyz.Skip(xyz.Length - 3)).ToArray());
    }

    // tetraedro chiuso (volume 1/6) e due triangoli aperti (10x10, in pendenza dz)
    private static string[] Facce(string layer, bool chiuse, double dz = 0)
    {
      // The open pair covers the 10x10 square on the plane z = dz*(x+y)/10, so its area is
      // 100*sqrt(1 + 2*(dz/10)^2). With dz = 1 that is 100*sqrt(1.02), the value the first test
      // expects.
      var f = chiuse
        ? new[] { Faccia(layer, 0, 0, 0, 0, 1, 0, 1, 0, 0), Faccia(layer, 0, 0, 0, 1, 0, 0, 0, 0, 1), Faccia(layer, 0, 0, 0, 0, 0, 1, 0, 1, 0), Faccia(layer, 1, 0, 0, 0, 1, 0, 0, 0, 1) }
        : new[] { Faccia(layer, 0, 0, 0, 10, 0, dz, 10, 10, 2 * dz), Faccia(layer, 0, 0, 0, 10, 10, 2 * dz, 0, 10, dz) };
      return f.Select(e => e.Handle).ToArray();
    }

    /// <summary>
    /// Returns the entities of that type not marked deleted, in drawing order, which some tests
    /// index into.
    /// </summary>
    private static List<CadEntity> Nuove(int tipo) => Db.Entita.Where(e => e.Tipo == tipo && !e.Cancellata).ToList();

    private static double[] Quantita(CadEntity e)
    {
      double a = 0, v = 0;
      new ModelingUtils().GetQuantities(Db.Id(e), ref a, ref v);
      // Both values are rounded to six decimals so whole arrays can be compared with Assert.Equal.
      return new[] { Math.Round(a, 6), Math.Round(v, 6) };
    }

    private static void Sym(string nome, string v)
    {
      CADDatoArrayMgd a = new CADDatoArrayMgd();
      a.Add(1, v);
      // The value is stored under code 1 as the symbol nome. SolidoDaFacceSegueCDBIMS3DMOD uses
      // this to make CD3dftosolid give a solid instead of a mesh.
      ProjectManager.CDProjectManager.Utils().PutSym(nome, a);
    }

    [Fact]
    public void FacceInMeshSulLayerBimConColoreEDatiBim()
    {
      Layer("3D_TERRENO", 62, 3);
      Bim.Risposte(string.Join(" ", Facce("3D_TERRENO", false, 1)));
      Program.CD3dftomesh();

      CadEntity mesh = Nuove(10044).Single();
      Assert.Equal("BIM_3D_TERRENO", mesh.Layer);
      // There are two code-94 entries, one for each of the two selected faces.
      Assert.Equal(2, mesh.Dati.Count(d => d.Tipo == 94));
      Assert.Equal("1|0|0||{||}", Bim.Xd(mesh, "CD_BIM"));
      // The colour 3 of 3D_TERRENO is carried over to the new BIM_3D_TERRENO layer.
      Assert.Equal(3, Db.TrovaRecord(CadDrawing.LAYER_TABLE, "BIM_3D_TERRENO").Dati.Single(d => d.Tipo == 62).GetIntero());
      Assert.Equal(new[] { Math.Round(100 * Math.Sqrt(1.02), 6), 0 }, Quantita(mesh));
    }

    // a drawing read from its file: 3DFACEs with corners 10 to 13 on a layer the layer table lacks
    [Fact]
    public void FacceDiUnDisegnoLettoMesh()
    {
      // The drawing is written to a temp file and loaded. Its tables list is empty, so the layer
      // DTM has no record.
      string f = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "facce002.json");
      System.IO.File.WriteAllText(f, @"{ ""entities"": [ { ""handle"": ""F1"", ""type"": 10024, ""data"": [[8, ""DTM""],
        [10, [0, 0, 0]], [11, [10, 0, 0]], [12, [10, 10, 1]], [13, [0, 10, 1]]] } ], ""tables"": [] }");
      CadDrawing.Current = CadDrawing.Load(f);
      Bim.Risposte("F1");
      Program.CD3dftomesh();
      CadEntity mesh = Nuove(10044).Single();
      // The quad lies on z = y/10, so its area is 100*sqrt(1.01) = 10*sqrt(101), with no volume.
      Assert.Equal(new[] { Math.Round(10 * Math.Sqrt(101), 6), 0 }, Quantita(mesh));
      // Because there is no source layer record, BIM_DTM gets colour 7.
      Assert.Equal(7, Db.TrovaRecord(CadDrawing.LAYER_TABLE, "BIM_DTM").Dati.Single(d => d.Tipo == 62).GetIntero());
    }

    [Fact]
    public void SelezioneAnnullataNonCambiaIlDisegno()
    {
      Layer("3D_A");
      Facce("3D_A", true);
      int prima = Db.Entita.Count;
      Bim.Risposte("ESC");
      Program.CD3dftomesh();
      Bim.Risposte("ESC");
      Program.CD3dftosolid();
      // CD3dftosolidthick asks for the thickness before the selection, so 0.5 answers the first
      // prompt and ESC the second.
      Bim.Risposte("0.5", "ESC");
      Program.CD3dftosolidthick();
      Assert.Equal(prima, Db.Entita.Count);
      Assert.Null(Db.TrovaRecord(CadDrawing.LAYER_TABLE, "BIM_3D_A"));
    }

    [Fact]
    public void SolidoDaFacceSegueCDBIMS3DMOD()
    {
      Layer("3D_A");
      Bim.Risposte(string.Join(" ", Facce("3D_A", true)));
      Program.CD3dftosolid();
      // Without the CDBIMS3DMOD symbol even the closed tetrahedron gives a mesh of type 10044.
      Assert.Single(Nuove(10044));

      Sym("CDBIMS3DMOD", "SOLID");
      Bim.Risposte(string.Join(" ", Facce("3D_A", true)));
      Program.CD3dftosolid();
      CadEntity solido = Nuove(10042).Single();
      Assert.Equal("0|0|0||{||}", Bim.Xd(solido, "CD_BIM"));
      Assert.Equal(1.0 / 6, Quantita(solido)[1], 6);

      // facce che non chiudono un volume: una mesh, con l'avviso, e i suoi dati BIM
      string msg = null;
      Bim.Risponde("OK", t => msg = t);
      Bim.Risposte(string.Join(" ", Facce("3D_A", false)));
      Program.CD3dftosolid();
      Assert.Contains("E' stata creata una mesh", msg);
      // This counts the first mesh of the test plus the fallback mesh; index 1 is the later one in
      // drawing order.
      Assert.Equal(2, Nuove(10044).Count);
      Assert.NotNull(Bim.Xd(Nuove(10044)[1], "CD_BIM"));
    }

    [Fact]
    public void FacceIspessiteInSolidoDelloSpessore()
    {
      Layer("3D_PIANO", 62, 4);
      Bim.Risposte("0.5", string.Join(" ", Facce("3D_PIANO", false)));
      Program.CD3dftosolidthick();
      CadEntity solido = Nuove(10042).Single();
      Assert.Equal("BIM_3D_PIANO", solido.Layer);
      // Flat 10x10 faces (dz = 0) thickened by 0.5 give 100 * 0.5 = 50.
      Assert.Equal(50.0, Quantita(solido)[1], 6);
      Assert.NotNull(Bim.Xd(solido, "CD_BIM"));
    }

    [Fact]
    public void OltreDuemilacinquecentoFacceChiedeConferma()
    {
      Layer("3D_A");
      // 1251 copies of the open pair give 2502 faces, just past the 2500 in the test name.
      string[] f = Enumerable.Range(0, 1251).SelectMany(i => Facce("3D_A", false)).ToArray();
      string msg = null;
      Bim.Risponde("No", t => msg = t);
      Bim.Risposte("0.5", string.Join(" ", f));
      Program.CD3dftosolidthick();
      Assert.StartsWith("L'operazione potrebbe richiedere molto tempo!", msg);
      Assert.Null(Db.TrovaRecord(CadDrawing.LAYER_TABLE, "BIM_3D_A"));
    }

    // due rettangoli chiusi 2x1 a quota 0 e 5 sul layer SEZ_A, due linee sul layer SEZ_B
    private static string[] Sezioni()
    {
      // SEZ_A gets codes 10201, 10202 and 10203. LoftDelleSezioniInUnSolidoSulLayerBim checks that
      // 10201 reaches the BIM layer.
      Layer("SEZ_A", 10201, 200, 10202, 10, 10203, 10);
      Layer("SEZ_B");
      var s = new List<CadEntity>();
      foreach (double z in new[] { 0.0, 5 })
      {
        CadEntity r = E(10022, "SEZ_A", 0, 0, z, 2, 0, z, 2, 1, z, 0, 1, z);
        r.Imposta(70, 1, 1);
        s.Add(r);
        s.Add(E(10022, "SEZ_B", 10, 0, z, 12, 0, z));
      }
      // Handles are returned in creation order: rectangle at z 0, line at z 0, rectangle at z 5,
      // line at z 5. So s[0] and s[2] are the two rectangles.
      return s.Select(e => e.Handle).ToArray();
    }

    [Fact]
    public void LoftDelleSezioniInUnSolidoSulLayerBim()
    {
      string[] s = Sezioni();
      Bim.AllApertura<FormCDLoft>(f => { Bim.C<CheckBox>(f, "ck_rigato").Checked = true; Bim.Ok(f); });
      Bim.Risposte(s[0] + " " + s[2]);
      Program.CDLoft();
      CadEntity solido = Nuove(10042).Single();
      Assert.Equal("BIM_SEZ_A", solido.Layer);
      // Ruling a 2x1 rectangle to one 5 above gives a 2x1x5 box, with area 2*(2 + 10 + 5) = 34 and
      // volume 10.
      Assert.Equal(new[] { 34.0, 10 }, Quantita(solido));
      Assert.Equal(200, Db.TrovaRecord(CadDrawing.LAYER_TABLE, "BIM_SEZ_A").Dati.Single(d => d.Tipo == 10201).GetIntero());
    }

    [Fact]
    public void LoftConFiltroUnoPerOgniLayerScelto()
    {
      string[] s = Sezioni();
      Bim.AllApertura<FormCDLoft>(f =>
      {
        Bim.C<CheckBox>(f, "ck_filtro").Checked = true;
        CheckedListBox l = Bim.C<CheckedListBox>(f, "lista");
        // SEZ_A stays unchecked, so its rectangles make no solid.
        l.SetItemChecked(l.Items.IndexOf("SEZ_B"), true);
        // un layer scelto senza sezioni non dà un gruppo
        l.SetItemChecked(l.Items.IndexOf("0"), true);
        Bim.Ok(f);
      });
      Bim.Risposte(string.Join(" ", s));
      Program.CDLoft();
      Assert.Empty(Nuove(10042));
      CadEntity superficie = Nuove(10044).Single();
      Assert.Equal("BIM_SEZ_B", superficie.Layer);
      Assert.Equal(10.0, Quantita(superficie)[0], 6);
    }

    [Fact]
    public void LoftRaccordatoConSezioniDiVerticiDiversi()
    {
      // un triangolo, un quadrato e un triangolo: ricampionati a 4 vertici, 4 passi per intervallo
      var ids = new CADDatoArrayMgd();
      foreach (var p in new[] { new double[] { 0, 0, 0, 2, 0, 0, 1, 2, 0 }, new double[] { 0, 0, 3, 2, 0, 3, 2, 2, 3, 0, 2, 3 }, new double[] { 0, 0, 6, 2, 0, 6, 1, 2, 6 } })
      {
        CadEntity e = E(10022, "L", p);
        e.Imposta(70, 1, 1);
        // The key is the current count, so the sections are stored under 0, 1 and 2 in order.
        ids.Add(ids.GetCount(), Db.Id(e));
      }
      var opt = new CADDatoArrayMgd();
      opt.Add(0, 0);
      Assert.Equal(1, new ModelingUtils().CreateLoftedSolid3d(out IEntityIDMgd id, ids, null, opt, "BIM_L"));
      var facce = ((CadEntityID)id).Entita.Dati.Where(d => d.Tipo == 94).ToList();
      // Two intervals of 4 steps give 8 rings of 4 side quads, which is 32 faces, plus the two
      // caps.
      Assert.Equal(8 * 4 + 2, facce.Count);
      Assert.All(facce, f => Assert.Equal(4, f.GetArray().GetCount()));
    }

    // tracciato (0,0)-(100,0), sezioni S1 a 20 e S2 a 40; cartigli CD-SEZ con origine (1000,0) e
    // (1000,50) e le polilinee del progetto e del terreno
    private static string[] Cartigli()
    {
      // The alignment runs from (0,0) to (100,0). Its xdata holds 5001, the name, the internal
      // name TR1 and a starting progressive of 0.
      E(10022, "ASSE", 0, 0, 0, 100, 0, 0).XData["CD-CIVIL_DESIGN-CD-PD"] = Xd(5001, "Asse 1", "TR1", 0.0);
      var c = new List<string>();
      foreach (var s in new[] { Tuple.Create("S1", 20.0, 0.0), Tuple.Create("S2", 40.0, 50.0) })
      {
        // The section line crosses the alignment at x = progressive, from y 10 to y -10.
        E(10021, "SEZIONI", s.Item2, 10, 0, s.Item2, -10, 0).XData["CD-CIVIL_DESIGN-CD-PD"] = Xd(5020, s.Item1, "TR1", s.Item2, 10.0, 10.0);
        // The project line sits 1 above the cartiglio origin and spans 5 each side of x 1000. The
        // terrain line sits at the origin height and spans 10 each side.
        CadEntity p = E(10022, "CD-SE-PROGETTO", 995, s.Item3 + 1, 0, 1005, s.Item3 + 1, 0);
        CadEntity t = E(10022, "CD-SE-TERRENO", 990, s.Item3, 0, 1010, s.Item3, 0);
        CadEntity b = E(10032, "CD-CARTIGLI", 1000, s.Item3, 0);
        b.Imposta(2, 3, "CD-SEZ");
        b.XData["CD-CIVIL_DESIGN-CD-SE"] = Xd(5040, s.Item1, "TR1");
        // The two 1005 entries link the cartiglio to its project polyline and then to its terrain
        // polyline.
        b.XData["CD-CIVIL_DESIGN-CD-SE"].Add(1005, Db.Id(p));
        b.XData["CD-CIVIL_DESIGN-CD-SE"].Add(1005, Db.Id(t));
        c.Add(b.Handle);
      }
      return c.ToArray();
    }

    private static CADDatoArrayMgd Xd(params object[] v)
    {
      var x = new CADDatoArrayMgd();
      foreach (object o in v)
        if (o is int i) x.Add(1070, i); else if (o is double r) x.Add(1040, r); else x.Add(1000, (string)o);
      return x;
    }

    [Fact]
    public void LoftDelleSezioniDelTracciatoPerLayer()
    {
      string[] c = Cartigli();
      Bim.AllApertura<TestFormLoftSections>(f =>
      {
        Assert.Equal(new[] { "S1", "S2" }, Bim.C<ListBox>(f, "sezioni").Items.Cast<string>());
        CheckedListBox l = Bim.C<CheckedListBox>(f, "lista");
        l.SetItemChecked(l.Items.IndexOf("CD-SE-PROGETTO"), true);
        Bim.Ok(f);
      });
      Bim.Risposte(string.Join(" ", c));
      Program.CDLoftSections();

      List<CadEntity> profili = Nuove(10023);
      Assert.Equal(2, profili.Count);
      Assert.All(profili, p => Assert.Equal("0|CD-PS-PROGETTO", Bim.Xd(p, "CDLOFT")));
      // a destra dell'asse nel verso delle progressive, quota dal cartiglio
      Assert.Equal(new[] { 20.0, 5, 1, 20, -5, 1 }, profili[0].Punti().SelectMany(p => new[] { p.x, p.y, p.z }).Select(v => Math.Round(v, 9)));
      CadEntity superficie = Nuove(10044).Single();
      Assert.Equal("CD-PS-PROGETTO", superficie.Layer);
      // A width of 10 between progressives 20 and 40 gives 10 * 20 = 200.
      Assert.Equal(200.0, Quantita(superficie)[0], 6);
    }

    [Fact]
    public void CartigliSenzaDatiOAnnullatiNonDisegnanoNulla()
    {
      string[] c = Cartigli();
      int prima = Db.Entita.Count;
      Bim.AllApertura<TestFormLoftSections>(f => f.DialogResult = DialogResult.Cancel);
      Bim.Risposte(string.Join(" ", c));
      Program.CDLoftSections();
      Assert.Equal(prima, Db.Entita.Count);

      // A block named CD-SEZ but without CD-CIVIL_DESIGN-CD-SE xdata is expected not to count as a
      // section cartiglio.
      CadEntity b = E(10032, "0");
      b.Imposta(2, 3, "CD-SEZ");
      string msg = null;
      Bim.Risponde("OK", t => msg = t);
      Bim.Risposte(b.Handle);
      Program.CDLoftSections();
      Assert.Equal("Nessun cartiglio sezione selezionato!", msg);
    }

    [Fact]
    public void SezioneEstrusaLungoIlPercorso()
    {
      Layer("PERCORSO", 62, 6);
      // This L-shaped path is 6 + 4 = 10 long, which is also the value in the second field of the
      // expected CD_BIM string.
      CadEntity percorso = E(10022, "PERCORSO", 0, 0, 0, 6, 0, 0, 6, 4, 0);
      Bim.AllApertura<FormSweepSection>(f =>
      {
        Bim.C<ListBox>(f, "lista").SelectedItem = "Muro 30x100";
        Bim.C<TextBox>(f, "tb_layer").Text = "MURI";
        Bim.Ok(f);
      });
      Bim.Risposte(percorso.Handle);
      Program.CDSweepSez();
      CadEntity solido = Nuove(10042).Single();
      Assert.Equal("BIM_MURI", solido.Layer);
      Assert.Equal("0|10|0||{||}", Bim.Xd(solido, "CD_BIM"));
      // allargato all'angolo di 90°: 0.3 m² per i 10 m dell'asse
      Assert.Equal(3, Quantita(solido)[1], 6);
      Assert.Equal(6, Db.TrovaRecord(CadDrawing.LAYER_TABLE, "BIM_MURI").Dati.Single(d => d.Tipo == 62).GetIntero());
      Assert.Empty(Nuove(10023));
    }
  }
}
