namespace Quatania.CDEngineeringMix.GestOggetto
{
  /// <summary>Makes the finished objects of the drawing by kind (TipoCreatore / IGestioneOggettoMgd.TipoOgg).</summary>
  public abstract class IGestioneOggettoFactoryMgd
  {
    public enum TipoCreatore
    {
      Cartiglio_Sezione = 1,
    }

    public static IGestioneOggettoFactoryMgd getFactory(int tipo)
    {
      return new GestioneOggettoFactory();
    }

    public abstract IGestioneOggettoMgd getGestioneOggetto(int tipo);
  }

  // section frames are not part of the object model yet (CD_LOFT2 of 002): nothing is made
  internal class GestioneOggettoFactory : IGestioneOggettoFactoryMgd
  {
    public override IGestioneOggettoMgd getGestioneOggetto(int tipo)
    {
      return null;
    }
  }
}
