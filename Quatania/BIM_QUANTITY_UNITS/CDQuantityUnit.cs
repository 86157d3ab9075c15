namespace BIM_QUANTITY_UNITS
{
  /// <summary>Unit shown beside a quantity of a quantity set, by its kind (LENGTH, CD_AREA, ...).</summary>
  public static class CDQuantityUnit
  {
    public static string GetUnit(string qtyType)
    {
      switch ((qtyType ?? "").Replace("CD_", ""))
      {
        case "LENGTH": return "m";
        case "AREA": return "m²";
        case "VOLUME": return "m³";
        case "WEIGHT": return "kg";
        case "TIME": return "s";
        default: return "";
      }
    }
  }
}
