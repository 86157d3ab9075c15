/*
 * Tests assigning BIM type, classification and material to solids and meshes, the material and
 * classification catalog dialogs, and reloading objects from their xdata. Each test prepares
 * objects with Bim.Oggetto, answers the form through Bim.AllApertura and runs a Program command or
 * manager method. It then checks the CD_BIM, CD_BIM_CLASSIFICATION and CD_BIM_MATERIAL strings or
 * the catalog file on disk. The catalog tests compare the file text before and after a refused
 * edit, so a rejected row must leave FileCatalogo unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CDBIMUTILS;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDBIM_Classifications;
using Quatania.CDBIM_Materials;
using Quatania.CDBIM_Objects;
using Quatania.CDTranslatorMgd;
using Xunit;

namespace Quatania.Tests
{
  public class Part002Tests : IDisposable
  {
    /// <summary>
    /// This does a new lookup through the factory on every access.
    /// </summary>
    private static IDizionarioMgd Diz => IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");

    public Part002Tests() { Bim.Ripristina(); }
    public void Dispose() { Bim.Ripristina(); }

    [Fact]
    public void DefinizioneGlobaleScriveTipoClassificazioneEMateriale()
    {
      CadEntity muro = Bim.Oggetto(10042, "BIM_MURO", 0, 5);
      CadEntity pav = Bim.Oggetto(10044, "BIM_PAVIMENTAZIONE", 0, 10);
      Bim.AllApertura<FormDefine3DObj>(f =>
      {
        TreeView tv = Bim.C<TreeView>(f, "treeObjs");
        tv.SelectedNode = Bim.Nodo(tv, "BIM_MURO");
        ListView materiali = Bim.Tutti(f).OfType<ObjDefinition>().First().LV_materiali;
        materiali.Items.Cast<ListViewItem>().First(i => i.Text == "Conglomerato bituminoso").Checked = true;
        Bim.Ok(f);
      });
      Program.Define3DObj();

      // The first field, 8, matches the ObjectType 8 that the Muro type gets in the classification
      // test below.
      Assert.Equal("8|5|0||{||}", Bim.Xd(muro, "CD_BIM"));
      Assert.StartsWith("Classificazione di base|Strade|MUR-01|Muro di sostegno", Bim.Xd(muro, "CD_BIM_CLASSIFICATION"));
      Assert.StartsWith("Conglomerato bituminoso|Pavimentazioni", Bim.Xd(muro, "CD_BIM_MATERIAL"));
      Assert.Equal(60, muro.Trova(10201).GetIntero());
      // BIM_PAVIMENTAZIONE was not picked in the tree, yet it is still defined with type 1 and
      // PAV-01.
      Assert.Equal("1|10|0||{||}", Bim.Xd(pav, "CD_BIM"));
      Assert.StartsWith("Classificazione di base|Strade|PAV-01", Bim.Xd(pav, "CD_BIM_CLASSIFICATION"));
    }

    [Fact]
    public void DefinizioneSingolaSiEstendeAgliAltriOggetti()
    {
      CadEntity pav = Bim.Oggetto(10044, "BIM_PAVIMENTAZIONE", 0, 10);
      CadEntity altro = Bim.Oggetto(10042, "STRADA", 0, 7);
      Bim.Risposte(pav.Handle, altro.Handle);
      Bim.AllApertura<FormDefineSingle3DObj>(f =>
      {
        Bim.C<CheckBox>(f, "ck_estendi").Checked = true;
        Bim.Ok(f);
      });
      Program.Define3DObjSingle();

      Assert.Equal("1|10|0||{||}", Bim.Xd(pav, "CD_BIM"));
      // The extended object takes type 1 from the first object, moves to BIM_STRADA and has its
      // second field set to 0 instead of 7.
      Assert.Equal("1|0|0||{||}", Bim.Xd(altro, "CD_BIM"));
      Assert.Equal("BIM_STRADA", altro.Layer);
      Assert.StartsWith("Conglomerato bituminoso", Bim.Xd(altro, "CD_BIM_MATERIAL"));
    }

    [Fact]
    public void DefinizioneSingolaRifiutaUnaEntitaNonSolidaNeMesh()
    {
      var linea = CadDrawing.Current.NuovaEntita(10020, new CADDatoArrayMgd());
      string messaggio = null;
      Bim.Risposte(linea.Handle);
      Bim.Risponde("OK", t => messaggio = t);
      Program.Define3DObjSingle();
      Assert.Contains("Entità selezionata non valida!", messaggio);
      Assert.Empty(linea.XData);
    }

    [Fact]
    public void MaterialiAggiuntiSonoSalvatiEColoriFuoriScalaRifiutati()
    {
      string prima = File.ReadAllText(CDMaterialManager.FileCatalogo);
      Bim.AllApertura<FormMaterials>(f =>
      {
        DataGridView g = Bim.C<DataGridView>(f, "griglia");
        g.Rows.Add("Acciaio S355", "Metalli", "Acciaio da carpenteria", 120, 120, 300, "BIM_MURO");
        // The answer is registered before OK so the colour error box gets closed. The form then
        // stays open and is cancelled.
        Bim.Risponde("OK");
        Bim.Ok(f);
        Assert.True(f.Visible);
        f.DialogResult = DialogResult.Cancel;
      });
      // ShowMaterialsDialog returns 1 on the cancelled run too, so only the unchanged file shows
      // that the row was refused.
      Assert.Equal(1, new CDMaterialManager().ShowMaterialsDialog());
      Assert.Equal(prima, File.ReadAllText(CDMaterialManager.FileCatalogo));

      Bim.AllApertura<FormMaterials>(f =>
      {
        // A blue value of 140 is in range, and the comma-separated layers end up as two separate
        // names.
        Bim.C<DataGridView>(f, "griglia").Rows.Add("Acciaio S355", "Metalli", "", 120, 120, 140, "BIM_MURO, BIM_TRAVE");
        Bim.Ok(f);
      });
      Assert.Equal(1, new CDMaterialManager().ShowMaterialsDialog());
      var mgr = new CDMaterialManager();
      Assert.Equal(1, mgr.LoadMaterials());
      CDMaterial acciaio = mgr.Materials.Single(t => t.Name == "Acciaio S355");
      Assert.Equal(new[] { "BIM_MURO", "BIM_TRAVE" }, acciaio.Layers);
      // The expected categories are distinct and in alphabetical order, including Metalli from the
      // new row.
      Assert.Equal(new[] { "Calcestruzzi", "Metalli", "Pavimentazioni" }, mgr.GetAllCategories());
    }

    [Fact]
    public void ClassificazioniSalvanoGliElementiERifiutanoTipiSconosciuti()
    {
      string prima = File.ReadAllText(CdClassificationManager.FileCatalogo);
      Bim.AllApertura<FormClassificationManager>(f =>
      {
        Bim.C<DataGridView>(f, "griglia").Rows.Add("X-01", "", "BIM_X", "Sconosciuto");
        Bim.Risponde("OK");
        Bim.Ok(f);
        Assert.True(f.Visible);
        f.DialogResult = DialogResult.Cancel;
      });
      Assert.Equal(1, new CdClassificationManager().ShowClassificationManagerDialog());
      Assert.Equal(prima, File.ReadAllText(CdClassificationManager.FileCatalogo));

      Bim.AllApertura<FormClassificationManager>(f =>
      {
        Bim.C<DataGridView>(f, "griglia").Rows.Add("MUR-02", "Muro in c.a.", "BIM_MURO2", "Muro");
        Bim.Ok(f);
      });
      Assert.Equal(1, new CdClassificationManager().ShowClassificationManagerDialog());
      var mgr = new CdClassificationManager();
      Assert.Equal(1, mgr.LoadClassifications(true));
      ClassificationElement el = mgr.Classifications[0].UserStyles[0].Elements.Single(t => t.Code == "MUR-02");
      // The type name Muro becomes ObjectType 8.
      Assert.Equal(8, el.ObjectType);
      string cls = "", stile = "";
      mgr.LoadCurrent(ref cls, ref stile);
      Assert.Equal("Classificazione di base/Strade", cls + "/" + stile);
    }

    [Fact]
    public void LaTabellaOggettiCorrispondeAiTipiBim()
    {
      Assert.True(Program.CheckIfcObjDefinition(Diz));
      Assert.Equal(Enum.GetNames(typeof(BIM_OBJ.Type)).Length, CdObjectsManager.ObjectsNames.Count);
      Assert.Equal("", CdObjectsManager.GetObjectIfcClass(0));
      Assert.Equal("IfcWall", CdObjectsManager.GetObjectIfcClass((int)BIM_OBJ.Type.WALL));
    }

    [Fact]
    public void DatiBimIncompletiVengonoRipristinati()
    {
      CadEntity rotto = Bim.Oggetto(10042, "BIM_MURO", 8);
      // CD_BIM is replaced with just two values, 8 and 1.0.
      Bim.XData(rotto, "CD_BIM", 8, 1.0);
      var cls = new CdClassificationManager();
      cls.LoadClassifications(true);
      var mat = new CDMaterialManager();
      mat.LoadMaterials();
      Objects3D o3d = new Objects3D(Diz);
      string err = "";
      Assert.Equal(0, CadUtility.LoadObjects3D(ref o3d, cls, mat, ref err));
      Assert.StartsWith("Errore nei dati dell'oggetto", err);
      // LoadObjects3D returns 0, reports the error and removes the broken CD_BIM xdata.
      Assert.False(rotto.XData.ContainsKey("CD_BIM"));
    }
  }
}
