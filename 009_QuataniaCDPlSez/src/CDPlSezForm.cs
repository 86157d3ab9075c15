/*
 * The fields start at the whole progressive range, CDPASSOSEZ as the step (20 when it is not set),
 * half of CDLARGSEZ on each side and the prefix "S". aggiungiSezioni must supply the collection
 * before OK.
 */
using System.Windows.Forms;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDPlSez
{
  // sezioni in pianta lungo il tracciato, da una progressiva all'altra a passo costante
  public class CDPlSezForm : FormSezioniBase
  {
    private ITracciato tracciato;
    private ISezioniMgd sezioni;
    private double min, max;
    private TextBox textIni, textFin, textPasso, textSx, textDx, textPrefisso, textLayer;

    public CDPlSezForm(ITracciato _tracciato, IDizionarioMgd _diz, string cdDir, bool isFull)
      : base(_diz, "Sezioni planimetriche")
    {
      tracciato = _tracciato;
      min = Dato(tracciato.getDato, 22153);
      max = Dato(tracciato.getDato, 22154);
      double larg = VarCD("CDLARGSEZ", 25) / 2;
      textIni = Campo("textIni", "Progressiva iniziale", min);
      textFin = Campo("textFin", "Progressiva finale", max);
      textPasso = Campo("textPasso", "Passo", VarCD("CDPASSOSEZ", 20));
      textSx = Campo("textSx", "Larghezza a sinistra", larg);
      textDx = Campo("textDx", "Larghezza a destra", larg);
      textPrefisso = Campo("textPrefisso", "Prefisso dei nomi", "S");
      textLayer = Campo("textLayer", "Layer", "");
    }

    public void aggiungiSezioni(ISezioniMgd _sezioni, string layer)
    {
      sezioni = _sezioni;
      textLayer.Text = layer;
    }

    protected override bool Conferma()
    {
      if (!Numero(textIni, out double ini) || !Numero(textFin, out double fin) || !Numero(textPasso, out double passo)
          || !Numero(textSx, out double sx) || !Numero(textDx, out double dx) || !Progressive(ref ini, ref fin, passo, min, max))
        return false;
      // Sections run from ini in steps of passo while pk stays within fin plus 1e-6, named prefix
      // plus 1, 2 and so on. With ini 0, fin 100 and passo 20 this gives S1 to S6 at 0 to 100,
      // while fin 90 stops at 80 with S5. The tolerance keeps a last step whose sum lands slightly
      // above fin.
      int n = 1;
      for (double pk = ini; pk <= fin + 1e-6; pk += passo)
        Imposta(sezioni.NuovaSezione(), textPrefisso.Text + n++, pk, sx, dx, textLayer.Text);
      return true;
    }
  }
}
