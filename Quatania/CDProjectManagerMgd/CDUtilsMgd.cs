/*
 * Reads one value from the CDSettings.ini file in the given folder. Section and key match without
 * regard to case, and the first match is returned trimmed; a missing file, section or key gives an
 * empty string.
 */
using System;
using System.IO;

namespace Quatania.CDProjectManagerMgd
{
  public static class CDUtilsMgd
  {
    // impostazioni predefinite di CD: file <cdDir>CDSettings.ini, "[SEZIONE]" e righe "CHIAVE=valore"
    public static string getDefaultSettings(string sezione, string chiave, string cdDir)
    {
      // The folder is joined by plain concatenation, so cdDir must end with a separator.
      string file = cdDir + "CDSettings.ini";
      if (!File.Exists(file))
        return "";
      bool inSezione = false;
      foreach (string r in File.ReadAllLines(file))
      {
        string riga = r.Trim();
        if (riga.StartsWith("["))
          inSezione = riga.Trim('[', ']').Equals(sezione, StringComparison.OrdinalIgnoreCase);
        else if (inSezione && riga.Contains("=") && riga.Substring(0, riga.IndexOf('=')).Trim().Equals(chiave, StringComparison.OrdinalIgnoreCase))
          return riga.Substring(riga.IndexOf('=') + 1).Trim();
      }
      return "";
    }
  }
}
