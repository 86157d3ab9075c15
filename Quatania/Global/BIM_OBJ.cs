/// <summary>The kinds of BIM object (the value stored at [1] of an object's CD_BIM xdata). Their
/// names, in the same order, are the object table CD\CDBIM\Objects.json read by
/// Quatania.CDBIM_Objects.CdObjectsManager.</summary>
public static class BIM_OBJ
{
  public enum Type
  {
    NONE, PAVING, BUCKLING, CULVERT, CDSEWER, ROCKCUT, GUTTER, FOOTING, WALL, PILE, LEVEL, EMBARKMENT,
    SUBGRADE, ROADLAYERS, POLYLINE2D, POLYLINE3D, POINT, ALIGNMENT, BEARING, SLEEPER, BALLAST, TENDON,
    RAILING, BEAM, DECK, TENDONANCHOR, TRACK, CABLE, CABLEFITTING, CABLECARRIER, CABLECARRIERFITTING
  }

  // prefissi dei layer degli oggetti BIM, fognature e tombini (il nome sotto cui sono archiviati)
  public const string BIM_ = "BIM_";
  public const string BIM_SEWER3D = "BIM_SEWER3D";
  public const string BIM_CULVERT3D = "BIM_CULVERT3D";
}
