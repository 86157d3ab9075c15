using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quatania.CDEngineeringMix.Norma;
using Quatania.GenericDatoMgd;
using Quatania.Normative;
using Quatania.Normative.Imposta;
using Quatania.ProjectManager;
using Xunit;

namespace Quatania.Tests
{
  public class Part014Tests
  {
    private static readonly string cartella = CDProjectManager.Utils().GetCDPath() + "Normative" + Path.DirectorySeparatorChar;

    public Part014Tests()
    {
      File.Delete(cartella + "Personalizzate.json");
      File.Delete(cartella + "Correnti.json");
    }

    // apre il dialogo con apri, poi agisce sul dialogo aperto (che deve chiudersi)
    private static void Dialogo(Action apri, Action<FormImpostaNormative> azione)
    {
      Timer t = new Timer { Interval = 100 };
      t.Tick += (s, e) =>
      {
        FormImpostaNormative f = Application.OpenForms.OfType<FormImpostaNormative>().FirstOrDefault(x => x.Visible);
        if (f == null) return;
        t.Stop();
        try { azione(f); } finally { if (f.Visible) f.Close(); }
      };
      t.Start();
      apri();
      t.Dispose();
    }

    private static T C<T>(Form f, string nome) where T : Control => (T)f.Controls.Find(nome, true)[0];
    private static DataView Corsie(Form f, string lato) => (DataView)C<DataGrid>(f, "dataGridCorsia" + lato).DataSource;
    private static DataGridViewRow Riga(Form f, string desc) => C<DataGridView>(f, "griglia").Rows.Cast<DataGridViewRow>().First(r => ((string)r.Cells[0].Value).StartsWith(desc));

    [Fact]
    public void Prova()
    {
      Dialogo(ImpostaNormative.ImpostaNormativeStradaliFactory, f =>
      {
        DataView sx = Corsie(f, "Sx");
        DataGrid g = C<DataGrid>(f, "dataGridCorsiaSx");
        Application.DoEvents();
        Console.WriteLine("vis " + g.VisibleRowCount + " " + g.CurrentRowIndex);
        foreach (var fi in typeof(DataGrid).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
          if (fi.FieldType == typeof(int) || fi.FieldType == typeof(bool)) Console.Write(fi.Name + "=" + fi.GetValue(g) + " ");
        Console.WriteLine();
        C<ComboBox>(f, "comboBoxTipo").SelectedIndex = 2; Application.DoEvents();
        Console.WriteLine("vis2 " + g.VisibleRowCount + " " + g.CurrentRowIndex + " " + sx.Count);
        C<ComboBox>(f, "comboBoxTipo").SelectedIndex = 0; Application.DoEvents();
        Console.WriteLine("vis3 " + g.VisibleRowCount + " " + g.CurrentRowIndex+ " " + sx.Count);
        g.CurrentRowIndex = 0; g.Refresh(); Application.DoEvents();
        System.Diagnostics.Process.Start("import", "-window root /tmp/i5run/t1.png").WaitForExit();
        Console.WriteLine(sx.Count + " " + string.Join("|", sx.Cast<DataRowView>().Select(r => r[0] + "=" + r[2])));
      });
    }
  }
}
