/*
 * Edits one section: aggiungiSezione takes the first section of the collection and fills the
 * fields from it, and Conferma writes the fields back to that same section object.
 */
using System.Globalization;
using System.Windows.Forms;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDPlSez
{
  // una sezione in pianta: nuova (alla progressiva del punto scelto o della linea trasformata) o
  // esistente
  public class CDPlSez1Form : FormSezioniBase
  {
    private ITracciato tracciato;
    private DatiNomiSez dn;
    private ISezioneMgd sezione;
    private double min, max;
    private TextBox textNome, textProg, textSx, textDx, textLayer;

    public CDPlSez1Form(ITracciato _tracciato, IDizionarioMgd _diz, string cdDir, bool isFull, DatiNomiSez _dn)
      : base(_diz, "Sezione planimetrica")
    {
      tracciato = _tracciato;
      dn = _dn;
      min = Dato(tracciato.getDato, 22153);
      max = Dato(tracciato.getDato, 22154);
      textNome = Campo("textNome", "Nome", "");
      textProg = Campo("textProg", "Progressiva", "");
      textSx = Campo("textSx", "Larghezza a sinistra", "");
      textDx = Campo("textDx", "Larghezza a destra", "");
      textLayer = Campo("textLayer", "Layer", "");
    }

    // pk -0.999999999E09: la progressiva è quella della sezione. 0 se non c'è sezione o la
    // progressiva è fuori dal tracciato
    public int aggiungiSezione(ISezioniMgd sezioni, string layer, bool nuova, double pk)
    {
      sezione = Prima(sezioni);
      if (sezione == null)
        return 0;
      // The accepted range is widened by 1e-6 on each side, so values a hair past a bound still
      // pass.
      double prog = pk != -0.999999999E09 ? pk : Leggi(sezione, ISezioneMgd.ESezMember.eSezProg).reale;
      if (prog < min - 1e-6 || prog > max + 1e-6)
      {
        MessageBox.Show(diz.TrMsg("La sezione è fuori dal tracciato"));
        return 0;
      }
      double sx = Leggi(sezione, ISezioneMgd.ESezMember.eSezLargSx).reale, dx = Leggi(sezione, ISezioneMgd.ESezMember.eSezLargDx).reale;
      // A new section with both widths at 0 gets half of CDLARGSEZ on each side, which is 12.5
      // when the variable is not set and so defaults to 25.
      if (nuova && sx == 0 && dx == 0)
        sx = dx = VarCD("CDLARGSEZ", 25) / 2;
      // A new section takes the next name from dn, prefix plus number; an existing section keeps
      // its own name.
      textNome.Text = nuova ? dn.Prefisso + dn.Numero : Leggi(sezione, ISezioneMgd.ESezMember.eSezNome).stringa;
      textProg.Text = prog.ToString("0.###", CultureInfo.InvariantCulture);
      textSx.Text = sx.ToString("0.###", CultureInfo.InvariantCulture);
      textDx.Text = dx.ToString("0.###", CultureInfo.InvariantCulture);
      textLayer.Text = layer;
      return 1;
    }

    protected override bool Conferma()
    {
      // Passing pk as both ends with step 1 makes Progressive check a single value: it snaps pk to
      // a bound that is within 0.001 and then tests the range.
      if (!Numero(textProg, out double pk) || !Numero(textSx, out double sx) || !Numero(textDx, out double dx) || !Progressive(ref pk, ref pk, 1, min, max))
        return false;
      Imposta(sezione, textNome.Text, pk, sx, dx, textLayer.Text);
      return true;
    }
  }
}
