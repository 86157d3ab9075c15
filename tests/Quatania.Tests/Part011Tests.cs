/*
 * Tests for reading, saving and restoring the program variables kept in VARDEFCD.SET in the CD
 * path, with VARDEFCD.default as the source of defaults. Each test first resets VARDEFCD.SET from
 * the default file because the tests share these files. Tests that damage the files restore them
 * in finally blocks.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using cdvarmgd;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;
using Xunit;

namespace Quatania.Tests
{
  public class Part011Tests
  {
    private static readonly string cd = CDProjectManager.Utils().GetCDPath();
    private static IDizionarioMgd Diz => IDizionarioFactoryMgd.getFactory().getDizionario("cdvarmgd.dll");

    [Fact]
    public void FormSalvaPortaIlValoreNelCadENelFile()
    {
      File.Copy(cd + "VARDEFCD.default", cd + "VARDEFCD.SET", true);
      CadDrawing.Current = new CadDrawing();
      VarMgd vm = new VarMgd(Diz);
      Assert.Equal(1, vm.LeggiVariabili());
      using (FormCdVar f = new FormCdVar(Diz, vm))
      {
        f.Show();
        DataGridView g = (DataGridView)f.Controls.Find("griglia", true)[0];
        // The row is found by its Nome column, and its Valore cell is edited as a user would.
        DataGridViewRow riga = g.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Nome"].Value == "CDPASSOSEZ");
        riga.Cells["Valore"].Value = "35";
        // The Salva button sits in the first FlowLayoutPanel placed directly on the form.
        f.Controls.OfType<FlowLayoutPanel>().First().Controls.OfType<Button>().First(b => b.Text == "Salva").PerformClick();
      }
      CADDatoArrayMgd v = new CADDatoArrayMgd();
      Assert.Equal(1, CDProjectManager.Utils().GetSym("CDPASSOSEZ", v));
      Assert.Equal(35, v[0].GetIntero());
      // A variable left unchanged is expected not to be written into the CAD.
      Assert.Equal(0, CDProjectManager.Utils().GetSym("CDLARGSEZ", new CADDatoArrayMgd()));
      // Each variable is written as name, value and type on separate lines, and removing \r makes
      // the check ignore line endings.
      Assert.Contains("CDPASSOSEZ\n35\ninteger", File.ReadAllText(cd + "VARDEFCD.SET").Replace("\r", ""));

      VarMgd riletto = new VarMgd(Diz);
      riletto.LeggiVariabili();
      Assert.Equal("35", riletto.Variabili.First(t => t.Nome == "CDPASSOSEZ").Valore);
      // Restoring returns 1 and brings CDPASSOSEZ back to the default value 20.
      Assert.Equal(1, riletto.RipristinaVariabili());
      Assert.Equal("20", riletto.Variabili.First(t => t.Nome == "CDPASSOSEZ").Valore);
    }

    [Fact]
    public void LetturaRaggruppaPerCategoriaERipristinaUnFileTroncato()
    {
      File.Copy(cd + "VARDEFCD.default", cd + "VARDEFCD.SET", true);
      // Keeping only the first six lines leaves the file incomplete, and reading must rebuild it
      // as a text copy of the default.
      File.WriteAllLines(cd + "VARDEFCD.SET", File.ReadAllLines(cd + "VARDEFCD.SET").Take(6));
      VarMgd vm = new VarMgd(Diz);
      Assert.Equal(1, vm.LeggiVariabili());
      Assert.Equal(File.ReadAllText(cd + "VARDEFCD.default"), File.ReadAllText(cd + "VARDEFCD.SET"));
      Variabile unita = vm.Variabili.First(t => t.Nome == "CDUNITA");
      Assert.Equal("Altro", unita.Categoria);
      Assert.Equal("string", unita.Tipo);
      Assert.Equal("Passo delle sezioni", vm.Variabili.First(t => t.Nome == "CDPASSOSEZ").CorreggiDescrizione());

      // troncato anche il file di default: ripristinato e riletto una volta sola
      byte[] originale = File.ReadAllBytes(cd + "VARDEFCD.default");
      string[] predefinito = File.ReadAllLines(cd + "VARDEFCD.default");
      try
      {
        File.WriteAllLines(cd + "VARDEFCD.default", predefinito.Take(6));
        File.WriteAllLines(cd + "VARDEFCD.SET", predefinito.Take(6));
        vm = new VarMgd(Diz);
        Assert.Equal(1, vm.LeggiVariabili());
        // With both files truncated, the read still returns 1 and holds the single variable that
        // is left.
        Assert.Single(vm.Variabili);
      }
      finally
      {
        File.WriteAllBytes(cd + "VARDEFCD.default", originale);
        File.Copy(cd + "VARDEFCD.default", cd + "VARDEFCD.SET", true);
      }
    }

    [Fact]
    public void FileMancanteDaZero()
    {
      File.Delete(cd + "VARDEFCD.SET");
      try
      {
        // A missing VARDEFCD.SET makes the read return 0.
        Assert.Equal(0, new VarMgd(Diz).LeggiVariabili());
      }
      finally
      {
        File.Copy(cd + "VARDEFCD.default", cd + "VARDEFCD.SET", true);
      }
    }
  }
}
