using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDEngineeringMix.Visibilita;
using Quatania.CDFoundationMix;

namespace Quatania.CDEngineeringMix
{
  /// <summary>
  /// The conditions of a set of sight-distance checks on one alignment (obstacles, driver
  /// position, step) and the checks themselves. Saved as an XML file.
  /// </summary>
  public interface IScenarioVerifica : ICDObjectMgd
  {
    // nome interno del tracciato
    string NomeTracciato { get; set; }
    // layer delle polilinee ostacolo
    string LayerOstacoli { get; set; }
    // distanza del conducente dall'asse, positiva a destra
    double Offset { get; set; }
    double Passo { get; set; }
    int getNumCalcoli();
    ICalcoloVisibilitaVerifica getCalcolo(int i);
    ICalcoloVisibilitaVerifica aggiungiCalcolo(string nome, double pkIni, double pkFin, double distanza);
    void rimuoviCalcolo(ICalcoloVisibilitaVerifica calcolo);
    // calcola tutte le verifiche; il numero di stazioni calcolate
    int calcola(ITracciato tracciato);
    // 1 se scritto
    int salva(string file);
    IScenarioVerifica copia();
  }
}
