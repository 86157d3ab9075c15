using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDFoundationMix;

namespace Quatania.CDEngineeringMix.Visibilita
{
  /// <summary>
  /// A sight-distance check along a stretch of an alignment: at every step the sight line from the
  /// driver to the point at the required distance ahead, against the obstacles of the scenario.
  /// </summary>
  public interface ICalcoloVisibilitaVerifica : ICDObjectMgd
  {
    string Nome { get; set; }
    double PkIniziale { get; set; }
    double PkFinale { get; set; }
    // distanza di visibilità richiesta
    double Distanza { get; set; }
    // 0 non calcolato, 1 visibilità in ogni stazione, 2 stazioni senza visibilità
    int isCalculated();
    // le stazioni calcolate, null se non calcolato
    StazioneVisibilita[] getStazioni();
    // il numero di stazioni calcolate
    int calcola(ITracciato tracciato, IScenarioVerifica scenario);
    // spessore -1: senza esito; il numero di entità disegnate
    int disegnaRaggiVisuali(int visLibere, int distVis, int puntiOst, double spessore);
  }
}
