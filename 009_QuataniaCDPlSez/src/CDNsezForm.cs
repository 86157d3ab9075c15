/*
 * The fields start at the progressive range, half of CDLARGSEZ on each side (25 when it is not
 * set) and the prefix and number in dn. aggiungiSezioni must run before OK so that Conferma has a
 * collection and a layer.
 */
using System.Windows.Forms;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDPlSez
{
  // un numero dato di sezioni in pianta, distribuite uguali da una progressiva all'altra e
  // numerate dopo quelle del disegno
  public class CDNsezForm : FormSezioniBase
  {
    private ITracciato tracciato;
    private ISezioniMgd sezioni;
    private double min, max;
    private TextBox textIni, textFin, textNumero, textSx, textDx, textPrefisso, textPrimo, textLayer;

    public CDNsezForm(ITracciato _tracciato, IDizionarioMgd _diz, string cdDir, bool isFull, DatiNomiSez dn)
      : base(_diz, "Sezioni lungo il tracciato")
    {
      tracciato = _tracciato;
      min = Dato(tracciato.getDato, 22153);
      max = Dato(tracciato.getDato, 22154);
      double larg = VarCD("CDLARGSEZ", 25) / 2;
      textIni = Campo("textIni", "Progressiva iniziale", min);
      textFin = Campo("textFin", "Progressiva finale", max);
      textNumero = Campo("textNumero", "Numero di sezioni", 10);
      textSx = Campo("textSx", "Larghezza a sinistra", larg);
      textDx = Campo("textDx", "Larghezza a destra", larg);
      textPrefisso = Campo("textPrefisso", "Prefisso dei nomi", dn.Prefisso);
      textPrimo = Campo("textPrimo", "Primo numero", dn.Numero);
      textLayer = Campo("textLayer", "Layer", "");
    }

    public void aggiungiSezioni(ISezioniMgd _sezioni, string layer)
    {
      sezioni = _sezioni;
      textLayer.Text = layer;
    }

    protected override bool Conferma()
    {
      if (!Numero(textIni, out double ini) || !Numero(textFin, out double fin) || !Numero(textNumero, out double n)
          || !Numero(textPrimo, out double primo) || !Numero(textSx, out double sx) || !Numero(textDx, out double dx)
          || !Progressive(ref ini, ref fin, n >= 1 ? 1 : 0, min, max))
        return false;
      // Sections are spaced (fin - ini)/(n - 1) apart. With ini 0, fin 100 and n 5 they fall at 0,
      // 25, 50, 75 and 100, named prefix plus primo through primo+4. An n of exactly 1 puts one
      // section at ini.
      for (int i = 0; i < (int)n; i++)
        Imposta(sezioni.NuovaSezione(), textPrefisso.Text + ((int)primo + i), n > 1 ? ini + i * (fin - ini) / ((int)n - 1) : ini, sx, dx, textLayer.Text);
      return true;
    }
  }
}
