/*
 * Adds sections along the profile frame at a fixed step, with the frame supplying the allowed
 * range. There are no width fields, and every section is written with widths of 0.
 */
using System;
using System.Windows.Forms;
using Quatania.CDEngineeringMix.GestOggetto;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDPlSez
{
  // sezioni sul cartiglio del profilo, da una progressiva all'altra a passo costante
  public class CDPrSezForm : FormSezioniBase
  {
    private IGestioneOggettoMgd cartiglio;
    private ISezioniMgd sezioni;
    private double min, max;
    private TextBox textIni, textFin, textPasso, textPrefisso, textLayer;

    public IntPtr CADWindowHandle { get; set; }

    public CDPrSezForm(IGestioneOggettoMgd _cartiglio, IDizionarioMgd _diz, string cdDir, int activationType)
      : base(_diz, "Sezioni sul profilo")
    {
      cartiglio = _cartiglio;
      min = Dato(cartiglio.getDato, 22153);
      max = Dato(cartiglio.getDato, 22154);
      // The defaults are the frame's full range, CDPASSOSEZ (20 when it is not in the drawing) and
      // the prefix "S". aggiungiSezioni must set the collection and layer before OK.
      textIni = Campo("textIni", "Progressiva iniziale", min);
      textFin = Campo("textFin", "Progressiva finale", max);
      textPasso = Campo("textPasso", "Passo", VarCD("CDPASSOSEZ", 20));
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
          || !Progressive(ref ini, ref fin, passo, min, max))
        return false;
      // ini 10, fin 50 and passo 20 add S1 at 10, S2 at 30 and S3 at 50; the 1e-6 margin keeps the
      // last section when the running sum drifts just past fin.
      int n = 1;
      for (double pk = ini; pk <= fin + 1e-6; pk += passo)
        Imposta(sezioni.NuovaSezione(), textPrefisso.Text + n++, pk, 0, 0, textLayer.Text);
      return true;
    }
  }
}
