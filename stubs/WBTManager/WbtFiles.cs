// Part of the WhiteboxTools stand-in (see WBT.cs): the folders and the files of the runs, under
// <main folder>\watersheds\temp\.
using System.IO;

namespace WBTManager
{
  public class WbtFiles
  {
    public string TempFolder { get; private set; } = "";
    public string InputTinGridding { get; set; } = "";

    public void SetMainFolder(string folder)
    {
      TempFolder = Path.Combine(folder, "watersheds", "temp") + Path.DirectorySeparatorChar;
      Directory.CreateDirectory(TempFolder);
    }

    public string Dem { get { return TempFolder + "dem.asc"; } }
    public string StreamShp { get { return TempFolder + "streams.shp"; } }
    public string WatershedShp { get { return TempFolder + "watershed.shp"; } }
    public string StrahlerStreamsShp { get { return TempFolder + "strahler_streams.shp"; } }
    public string StrahlerBasinsShp { get { return TempFolder + "strahler_basins.shp"; } }
  }
}
