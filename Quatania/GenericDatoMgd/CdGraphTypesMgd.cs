namespace Quatania.GenericDatoMgd
{
  /// <summary>Graphical types of the entities (IEntityIDMgd.GetGraphicalType).</summary>
  public enum CdGraphTypesMgd
  {
    CD_POLYLINE = 10021,
    // oggetti CD sui cartigli (cartigli di profilo e le loro sezioni)
    CD_CARTIGLIO = 10100,
    // testo: 10 punto, 1 testo, 40 altezza, 50 rotazione in gradi
    CD_TEXT = 10030,
  }
}
