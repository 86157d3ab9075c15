namespace CDIFCApp
{
  /// <summary>
  /// The network containers added to the IFC model before their elements, in the numbering of
  /// IFCEXP_CDOBJ.Type (NET follows its last member).
  /// </summary>
  public enum IFCELEMENT_TYPE
  {
    SEWER = IFCEXP_CDOBJ.Type.SEWER,
    NET = IFCEXP_CDOBJ.Type.LINK + 1,
  }
}
