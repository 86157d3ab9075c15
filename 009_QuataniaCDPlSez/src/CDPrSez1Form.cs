/*
 * Edits the first section of the collection on the profile frame, whose data give the allowed
 * progressive range. The form shows only the name and the progressive, and Conferma writes both
 * widths as 0.
 */
using System.Globalization;
using System.Windows.Forms;
using Quatania.CDEngineeringMix.GestOggetto;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDPlSez
{
  // una sezione sul cartiglio del profilo: quella scelta o la nuova alla progressiva del punto
  public class CDPrSez1Form : FormSezioniBase
  {
    private IGestioneOggettoMgd cartiglio;
    private ISezioneMgd sezione;
    private double min, max;
    private TextBox textNome, textProg, textLayer;

    public CDPrSez1Form(IGestioneOggettoMgd _cartiglio, IDizionarioMgd _diz, string cdDir, int activationType)
      : base(_diz, "Sezione sul profilo")
    {
      cartiglio = _cartiglio;
      min = Dato(cartiglio.getDato, 22153);
      max = Dato(cartiglio.getDato, 22154);
      textNome = Campo("textNome", "Nome", "");
      textProg = Campo("textProg", "Progressiva", "");
      textLayer = Campo("textLayer", "Layer", "");
    }

    public void aggiungiSezione(ISezioniMgd sezioni, string layer)
    {
      sezione = Prima(sezioni);
      // With an empty collection the fields stay blank and Conferma returns true without writing
      // anything, so OK simply closes.
      if (sezione == null)
        return;
      string nome = Leggi(sezione, ISezioneMgd.ESezMember.eSezNome).stringa;
      // A section without a name gets the next one from the collection's naming data, prefix plus
      // number.
      if (nome == "")
      {
        DatiNomiSez dn = new DatiNomiSez();
        sezioni.GetDatiNomeSezione(dn, 1);
        nome = dn.Prefisso + dn.Numero;
      }
      textNome.Text = nome;
      textProg.Text = Leggi(sezione, ISezioneMgd.ESezMember.eSezProg).reale.ToString("0.###", CultureInfo.InvariantCulture);
      textLayer.Text = layer;
    }

    protected override bool Conferma()
    {
      if (sezione == null)
        return true;
      // Step 1 with pk as both ends checks this one value against the frame's range.
      if (!Numero(textProg, out double pk) || !Progressive(ref pk, ref pk, 1, min, max))
        return false;
      Imposta(sezione, textNome.Text, pk, 0, 0, textLayer.Text);
      return true;
    }
  }
}
