/*
 * Tests for the "Imposta normativa" dialog for road and railway standards, and for the INormaMgd
 * API behind it. Quando arms a Windows Forms timer that acts on the dialog once a modal call has
 * opened it. So each test registers its actions first and then calls the factory that shows the
 * dialog. The constructor deletes the saved custom and current standards so every test starts from
 * the built-in data.
 */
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

    // quando compare la finestra di titolo titolo, esegue azione e poi la chiude
    private static void Quando(string titolo, Action<Form> azione)
    {
      // A Windows Forms timer ticks on the UI thread, so it still fires while ShowDialog pumps
      // messages.
      Timer t = new Timer { Interval = 100 };
      t.Tick += (s, e) =>
      {
        Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.Text == titolo);
        if (f == null) return;
        // The timer is stopped before acting, so the action runs only once even if it opens
        // further dialogs.
        t.Stop();
        t.Dispose();
        // Closing the form when the action leaves it open keeps the factory call from waiting
        // forever.
        try { azione(f); } finally { if (f.Visible) f.Close(); }
      };
      t.Start();
    }

    private static T C<T>(Form f, string nome) where T : Control => (T)f.Controls.Find(nome, true)[0];
    /// <summary>
    /// The lane tables are bound to the DataGrid controls through a DataView, whose Table gives
    /// access to the underlying rows.
    /// </summary>
    private static DataView Corsie(Form f, string lato) => (DataView)C<DataGrid>(f, "dataGridCorsia" + lato).DataSource;
    /// <summary>
    /// Rows are matched by prefix, so a description without its unit suffix still finds the row.
    /// </summary>
    private static DataGridViewRow Riga(Form f, string desc) => C<DataGridView>(f, "griglia").Rows.Cast<DataGridViewRow>().First(r => ((string)r.Cells[0].Value).StartsWith(desc));

    private static string[] Voci(Form f, string combo) => C<ComboBox>(f, combo).Items.Cast<object>().Select(o => o.ToString()).ToArray();
    private static string Valore(Form f, string desc) => (string)Riga(f, desc).Cells[1].Value;
    private static INormaMgd Norma(int id) => (INormaMgd)INormaFactoryMgd.getFactory(0).getNorma(id);

    [Fact]
    public void StradaliNuovaPersonalizzataDiventaCorrenteERiaprendoEPreselezionata()
    {
      Quando("Imposta normativa", f =>
      {
        Assert.Equal(new[] { "D.M. 5/11/2001 - Strade", "CNR 78/1980 - Strade extraurbane" }, Voci(f, "comboBoxNorma"));
        Assert.Equal(3, Voci(f, "comboBoxTipo").Length);
        Assert.Equal(new[] { "Standard" }, Voci(f, "comboBoxPersonalizza"));
        Assert.Equal("90", Valore(f, "Velocità di progetto minima [km/h]"));
        Assert.Equal(new[] { "2", "3.750", "3.750" }, Corsie(f, "Sx").Cast<DataRowView>().Select(r => (string)r["Valore"]));
        Assert.NotNull(C<PictureBox>(f, "pictureBoxEsempio").Image);
        C<ComboBox>(f, "comboBoxTipo").SelectedIndex = 1;
        // The handler is registered before the click because the confirmation dialog opens inside
        // the click.
        Quando("Nuova Personalizzata", m => m.DialogResult = DialogResult.Yes);
        C<Button>(f, "buttonNuova").PerformClick();
        C<ComboBox>(f, "comboBoxTipo").SelectedIndex = 0;
        Riga(f, "Velocità di progetto minima").Cells[1].Value = "100";
        Quando("Nuova Personalizzata", m => m.DialogResult = DialogResult.Yes);
        C<Button>(f, "buttonNuova").PerformClick();
        // After the second Nuova, the selected custom standard is Personalizzata 1.
        Assert.Equal("Personalizzata 1", C<ComboBox>(f, "comboBoxPersonalizza").Text);
        C<Button>(f, "buttonOK").PerformClick();
      });
      ImpostaNormative.ImpostaNormativeStradaliFactory();

      Quando("Imposta normativa", f =>
      {
        // OK made the custom standard current, so the reopened dialog preselects it with its
        // edited speed.
        Assert.Equal("Personalizzata 1", C<ComboBox>(f, "comboBoxPersonalizza").Text);
        Assert.Equal("100", Valore(f, "Velocità di progetto minima"));
        C<ComboBox>(f, "comboBoxTipo").SelectedIndex = 1;
        Assert.Equal("Standard", C<ComboBox>(f, "comboBoxPersonalizza").Text);
        // Type 2 offers only Standard, with its own values: speed 60 and two right lanes.
        C<ComboBox>(f, "comboBoxTipo").SelectedIndex = 2;
        Assert.Equal(new[] { "Standard" }, Voci(f, "comboBoxPersonalizza"));
        Assert.Equal("60", Valore(f, "Velocità di progetto minima"));
        Assert.Equal(2, Corsie(f, "Dx").Count);
        C<Button>(f, "buttonAnnulla").PerformClick();
      });
      ImpostaNormative.ImpostaNormativeStradaliFactory();
      // Correnti.json holds the edited speed 100.0 under keys "999", "valori" and "1000", written
      // by the first OK. The Cancel in between did not change it.
      Assert.Equal(100.0, (double)Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(cartella + "Correnti.json"))["999"]["valori"]["1000"]);
    }

    [Fact]
    public void FerroviarieSenzaCorsieEAnnullaNonCambiaLaCorrente()
    {
      int altezzaStrade = 0;
      // The road dialog is opened once only to measure its height, and Quando closes it.
      Quando("Imposta normativa", f => altezzaStrade = f.Height);
      ImpostaNormative.ImpostaNormativeStradaliFactory();
      Quando("Imposta normativa", f =>
      {
        Assert.Equal(new[] { "RFI - Tracciato ferroviario" }, Voci(f, "comboBoxNorma"));
        Assert.False(C<Panel>(f, "panelCorsiaSx").Visible);
        // Without lanes the lane panel is hidden and the form is 123 pixels shorter.
        Assert.Equal(altezzaStrade - 123, f.Height);
        C<ComboBox>(f, "comboBoxTipo").SelectedIndex = 1;
        Assert.Equal("300", Valore(f, "Velocità di tracciato"));
        C<Button>(f, "buttonAnnulla").PerformClick();
      });
      ImpostaNormative.ImpostaNormativeFerroviarieFactory();
      // Cancel writes no Correnti.json and leaves the current railway value at "200".
      Assert.False(File.Exists(cartella + "Correnti.json"));
      Assert.Equal("200", Norma(-1).getDescrizioneDato(1000, 5, 0));
    }

    [Fact]
    public void ApiModificaUnaCopiaERestituisceSoloConOK()
    {
      INormaMgd originale = Norma(1), norma = originale;
      Action<Form> modifica = f =>
      {
        // This edits the underlying table of the left lanes, which has four rows for standard 1.
        Corsie(f, "Sx").Table.Rows[0]["Valore"] = "3";
        Assert.Equal(4, Corsie(f, "Sx").Count);
      };
      Quando("Imposta normativa", f => { modifica(f); C<Button>(f, "buttonAnnulla").PerformClick(); });
      Assert.Equal(DialogResult.Cancel, ImpostaNormative.ImpostaNormativaFactory(ref norma));
      // Cancel returns the same instance, untouched.
      Assert.Same(originale, norma);

      Quando("Imposta normativa", f => { modifica(f); C<Button>(f, "buttonOK").PerformClick(); });
      Assert.Equal(DialogResult.OK, ImpostaNormative.ImpostaNormativaFactory(ref norma));
      // OK returns a new instance carrying the change, while the original keeps "2" and nothing is
      // saved to Correnti.json.
      Assert.NotSame(originale, norma);
      Assert.Equal("3", norma.getDescrizioneDato(103, 5));
      Assert.Equal("2", originale.getDescrizioneDato(103, 5));
      Assert.False(File.Exists(cartella + "Correnti.json"));

      INormaMgd nonValida = Norma(77);
      // A handler for a blank-titled form is armed, and the factory is expected to return None for
      // id 77.
      Quando("", m => { });
      Assert.Equal(DialogResult.None, ImpostaNormative.ImpostaNormativaFactory(ref nonValida));
    }

    [Fact]
    public void DatoDiSolaLetturaRifiutatoNelControlloENelleCorsie()
    {
      Quando("Imposta normativa", f =>
      {
        Assert.True(Riga(f, "Denominazione").Cells[1].ReadOnly);
        Riga(f, "Denominazione").Cells[1].Value = "Altro";
        // Writing into the read-only cell leaves its value unchanged.
        Assert.Equal("Autostrada extraurbana", Valore(f, "Denominazione"));

        C<ComboBox>(f, "comboBoxNorma").SelectedIndex = 1;
        Corsie(f, "Sx").Table.Rows[0]["Valore"] = "5";
        // On the second standard the lane edit is rejected, so the row keeps "2" and there are
        // still three rows.
        Assert.Equal("2", Corsie(f, "Sx")[0]["Valore"]);
        Assert.Equal(3, Corsie(f, "Sx").Count);
        C<Button>(f, "buttonAnnulla").PerformClick();
      });
      ImpostaNormative.ImpostaNormativeStradaliFactory();

      INormaMgd n = Norma(1);
      // setDato returns 0 for the refused values 102 and 1500 and 1 for 1003. The accepted value
      // 400 then reads back with 2 decimals as "400.00".
      Assert.Equal(0, n.setDato(new DatoMgd(102) { intero = 3 }, 1));
      Assert.Equal(0, n.setDato(new DatoMgd(1500) { reale = 3 }, 1));
      Assert.Equal(1, n.setDato(new DatoMgd(1003) { reale = 400 }, 1));
      Assert.Equal("400.00", n.getDescrizioneDato(1003, 5, 2));
    }
  }
}
