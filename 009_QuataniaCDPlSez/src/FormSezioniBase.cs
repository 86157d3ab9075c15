/*
 * Gives the section dialogs a two-column table of labelled text boxes, a button strip, and helpers
 * that parse and range-check the typed numbers and read or write section members. OK runs the
 * derived Conferma. Only when Conferma returns true does it set DialogResult to OK, which closes
 * the modal dialog. On false the dialog stays open behind the message already shown.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDFoundationMix.Group;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.CDPlSez
{
  // parte comune delle finestre delle sezioni: campi con etichetta, OK e Annulla
  public abstract class FormSezioniBase : Form
  {
    protected IDizionarioMgd diz;
    private TableLayoutPanel campi = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };

    protected FormSezioniBase(IDizionarioMgd _diz, string titolo)
    {
      diz = _diz;
      Text = diz.TrMsg(titolo);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterScreen;

      FlowLayoutPanel pulsanti = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
      Button buttonAnnulla = new Button { Name = "buttonAnnulla", Text = diz.TrMsg("Annulla"), DialogResult = DialogResult.Cancel };
      Button buttonOK = new Button { Name = "buttonOK", Text = diz.TrMsg("OK") };
      // buttonOK has no DialogResult of its own, so Enter, which reaches it through AcceptButton,
      // also goes through Conferma first.
      buttonOK.Click += (s, e) => { if (Conferma()) DialogResult = DialogResult.OK; };
      pulsanti.Controls.AddRange(new Control[] { buttonAnnulla, buttonOK });
      AcceptButton = buttonOK;
      CancelButton = buttonAnnulla;
      Controls.Add(campi);
      Controls.Add(pulsanti);
    }

    // scrive nella raccolta quello che l'utente ha dato; false (con un messaggio) se non va
    protected abstract bool Conferma();

    protected TextBox Campo(string nome, string etichetta, object valore)
    {
      campi.Controls.Add(new Label { Text = diz.TrMsg(etichetta), AutoSize = true, Anchor = AnchorStyles.Left });
      // Doubles show at most three decimals with a dot, whatever the culture, so 12.5 and 0.0004
      // appear as "12.5" and "0".
      TextBox t = new TextBox { Name = nome, Width = 160, Text = valore is double d ? d.ToString("0.###", CultureInfo.InvariantCulture) : Convert.ToString(valore) };
      campi.Controls.Add(t);
      // The dialog is resized after each field: 27 pixels per label and box pair plus 46 for the
      // buttons, so five fields give 27*10/2+46 = 181.
      ClientSize = new Size(340, 27 * campi.Controls.Count / 2 + 46);
      return t;
    }

    protected bool Numero(TextBox t, out double v)
    {
      // Parses with the invariant culture and no thousands separators, so "12,5" is refused; the
      // message shows the text and focus returns to the box.
      if (double.TryParse(t.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
        return true;
      MessageBox.Show(diz.TrMsg("Valore non valido: ") + t.Text);
      t.Focus();
      return false;
    }

    protected static double Dato(Func<DatoMgd, int> getDato, int tipo)
    {
      DatoMgd d = new DatoMgd(tipo);
      // Bit 0 of getDato's result says whether the value was read; otherwise 0 is returned.
      return (getDato(d) & 1) == 1 ? d.reale : 0;
    }

    // valore di una variabile di CD (CDPASSOSEZ, CDLARGSEZ), se è nel disegno
    protected static double VarCD(string nome, double predefinito)
    {
      CADDatoArrayMgd v = new CADDatoArrayMgd();
      // The symbol's first value is used only when GetSym returns 1 and at least one value comes
      // back.
      return ProjectManager.CDProjectManager.Utils().GetSym(nome, v) == 1 && v.GetCount() > 0 ? v[0].GetDouble() : predefinito;
    }

    protected static void Imposta(ISezioneMgd s, string nome, double pk, double sx, double dx, string layer)
    {
      s.setDato((int)ISezioneMgd.ESezMember.eSezNome, new DatoMgd { stringa = nome });
      s.setDato((int)ISezioneMgd.ESezMember.eSezProg, new DatoMgd { reale = pk });
      s.setDato((int)ISezioneMgd.ESezMember.eSezLargSx, new DatoMgd { reale = sx });
      s.setDato((int)ISezioneMgd.ESezMember.eSezLargDx, new DatoMgd { reale = dx });
      s.setDato((int)ISezioneMgd.ESezMember.eSezLayer, new DatoMgd { stringa = layer });
    }

    protected static DatoMgd Leggi(ISezioneMgd s, ISezioneMgd.ESezMember membro)
    {
      DatoMgd d = new DatoMgd();
      s.getDato((int)membro, d);
      return d;
    }

    // la prima sezione della raccolta, null se è vuota
    protected static ISezioneMgd Prima(ISezioniMgd sezioni)
    {
      // Returns from inside the loop, taking the content of the first group member.
      foreach (IGroupMember m in sezioni.getSezioniGroup())
        return (ISezioneMgd)m.getContenuto();
      return null;
    }

    // progressive da ini a fin (compresa) ogni passo; false con un messaggio se fuori da min-max
    // oltre l'arrotondamento dei campi (0.001), che ini e fin riportano dentro
    protected bool Progressive(ref double ini, ref double fin, double passo, double min, double max)
    {
      // With min 0 and max 100, ini -0.0004 becomes 0 and fin 100.0004 becomes 100. An ini of
      // -0.002 still fails, as do an ini above fin and a step of 0 or less.
      ini = ini < min && ini > min - 0.001 ? min : ini;
      fin = fin > max && fin < max + 0.001 ? max : fin;
      if (ini < min || fin > max || ini > fin || passo <= 0)
      {
        MessageBox.Show(diz.TrMsg("Progressive fuori dall'intervallo ") + min.ToString("0.###", CultureInfo.InvariantCulture) + " - " + max.ToString("0.###", CultureInfo.InvariantCulture) + diz.TrMsg(" o passo non positivo"));
        return false;
      }
      return true;
    }
  }
}
