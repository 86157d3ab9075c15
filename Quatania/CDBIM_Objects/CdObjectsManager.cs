using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using Quatania.ProjectManager;

namespace Quatania.CDBIM_Objects
{
  /// <summary>The object table of the installation (CD\CDBIM\Objects.json): for each object type
  /// its name and its IFC class, which is also the name of its property and quantity set files.
  /// A table missing or unreadable leaves the lists empty.</summary>
  public static class CdObjectsManager
  {
    private static Dictionary<int, string> nomi;
    private static Dictionary<int, string> classi;

    public static Dictionary<int, string> ObjectsNames
    {
      get
      {
        Carica();
        return nomi;
      }
    }

    public static string GetObjectName(int type)
    {
      return ObjectsNames.TryGetValue(type, out string n) ? n : "";
    }

    public static string GetObjectIfcClass(int type)
    {
      Carica();
      return classi.TryGetValue(type, out string c) ? c : "";
    }

    public static int GetObjectType(string name)
    {
      foreach (var o in ObjectsNames)
        if (o.Value == name)
          return o.Key;
      return 0;
    }

    private static void Carica()
    {
      if (nomi != null)
        return;
      nomi = new Dictionary<int, string>();
      classi = new Dictionary<int, string>();
      try
      {
        foreach (JObject o in JArray.Parse(File.ReadAllText(CDProjectManager.Utils().GetCDPath() + "CDBIM\\Objects.json")))
        {
          nomi.Add((int)o["Type"], (string)o["Name"]);
          classi.Add((int)o["Type"], (string)o["IfcClass"] ?? "");
        }
      }
      catch (System.Exception)
      {
        nomi.Clear();
        classi.Clear();
      }
    }
  }
}
