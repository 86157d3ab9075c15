namespace Quatania.CDEngineeringMix.GestOggetto
{
  // section frames are not part of the object model yet (CD_LOFT2 of 002): nothing is made
  internal class GestioneOggettoFactory : IGestioneOggettoFactoryMgd
  {
    public override IGestioneOggettoMgd getGestioneOggetto(int tipo)
    {
      return null;
    }
  }
}
