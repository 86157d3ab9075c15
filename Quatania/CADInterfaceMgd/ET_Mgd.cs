namespace Quatania.CADInterfaceMgd
{
  /// <summary>
  /// Requests of IEntityIDMgd.GetDato by meaning. APP_NAME is the name under which an application
  /// files its objects: the entity's layer (code 8), e.g. "BIM_SEWER3D-..." or "CD-PX-...-PUNTO".
  /// </summary>
  public enum ET_Mgd
  {
    APP_NAME = 8,
  }
}
