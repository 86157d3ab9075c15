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
}
