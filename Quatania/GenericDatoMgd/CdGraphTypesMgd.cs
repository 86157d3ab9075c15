namespace Quatania.GenericDatoMgd
{
  /// <summary>Graphical types of the entities (IEntityIDMgd.GetGraphicalType).</summary>
  public enum CdGraphTypesMgd
  {
    CD_POLYLINE = 10021,
    // oggetti CD sui cartigli (cartigli di profilo e le loro sezioni)
    CD_CARTIGLIO = 10100,
  }
}
