using System;
using System.Collections.Generic;
using System.IO;
using Quatania.ProjectManager;

namespace CDBIMUTILS
{
  /// <summary>The catalogue of 3D point objects: the drawings in CDBIM\Oggetti3D of the CD folder
  /// (key = file name), the special ones in its Speciali folder (file name = special type).</summary>
  public class PointObjects
  {
    public Dictionary<string, SinglePointObject> Objs { get; set; } = new Dictionary<string, SinglePointObject>();

    public void Initialize()
    {
      Objs.Clear();
      string dir = CDProjectManager.Utils().GetCDPath() + "CDBIM\\Oggetti3D";
      if (!Directory.Exists(dir))
        return;
      foreach (string f in Directory.GetFiles(dir, "*.dwg"))
        Objs[Path.GetFileNameWithoutExtension(f)] = new SinglePointObject { DwgFileName = f };
      if (!Directory.Exists(dir + "\\Speciali"))
        return;
      foreach (string f in Directory.GetFiles(dir + "\\Speciali", "*.dwg"))
      {
        SinglePointObject.SPECIAL_POINT_OBJ_TYPE t;
        if (Enum.TryParse(Path.GetFileNameWithoutExtension(f), true, out t) && t != SinglePointObject.SPECIAL_POINT_OBJ_TYPE.NONE)
          Objs[Path.GetFileNameWithoutExtension(f)] = new SinglePointObject { DwgFileName = f, SpecialType = t };
      }
    }
  }
}
