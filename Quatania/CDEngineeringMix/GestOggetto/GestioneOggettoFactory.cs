namespace Quatania.CDEngineeringMix.GestOggetto
{
  internal class GestioneOggettoFactory : IGestioneOggettoFactoryMgd
  {
    // un cartiglio sezione, da caricare con caricaDaId
    public override IGestioneOggettoMgd getGestioneOggetto(int tipo)
    {
      return tipo == (int)IGestioneOggettoMgd.TipoOgg.GO_Cartiglio_Sezione ? new CDCartiglioSezione() : null;
    }
  }
}
