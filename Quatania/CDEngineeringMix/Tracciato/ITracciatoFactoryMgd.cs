namespace Quatania.CDEngineeringMix.Tracciato
{
  public abstract class ITracciatoFactoryMgd
  {
    private static readonly ITracciatoFactoryMgd factory = new TracciatoFactory();

    public static ITracciatoFactoryMgd getFactory(int tipo)
    {
      return factory;
    }

    // flag 0x1: ripete la scelta finché non è un tracciato; 0x2: prende il tracciato attivo se
    // c'è. Null se annullata.
    public abstract ITracciato selezionaTracciato(string prompt, int flag, int opzioni);

    public enum Tipologie
    {
      TRACCIATO_GENERALE = 0,
    }

    public static ITracciatoFactoryMgd getFactory(Tipologie tipo)
    {
      return getFactory((int)tipo);
    }

    // un tracciato vuoto, da caricare con caricaDaId
    public abstract ITracciato getTracciato(ITracciatoMgd.TipologiaTracciato tipo);
  }
}
