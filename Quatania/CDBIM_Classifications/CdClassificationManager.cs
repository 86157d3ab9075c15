/*
 * Keeps the classification catalogue in memory and in a JSON file under the CD path: the
 * Classifications list plus the current classification and style names, held in private fields.
 * LoadClassifications reads the file's Classifications array and, when asked, its Current and
 * CurrentStyle keys. SaveClassifications writes all three back, indented.
 * ShowClassificationManagerDialog loads, opens the modal editor on this same object's list, then
 * saves. Read and write failures are caught and give a 0 result with a translated message in
 * MsgErr.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;

namespace Quatania.CDBIM_Classifications
{
  /// <summary>The classification catalogue CD\CDBIM\Classifications.json: the classifications and
  /// the current classification and style.</summary>
  public class CdClassificationManager
  {
    private readonly IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
    private string corrente = "";
    private string stileCorrente = "";

    public List<Classification> Classifications { get; set; } = new List<Classification>();
    public string MsgErr { get; set; } = "";

    public static string FileCatalogo
    {
      get { return CDProjectManager.Utils().GetCDPath() + "CDBIM\\Classifications.json"; }
    }

    /// <summary>1 when read; 0 with MsgErr otherwise. With conCorrente the current classification
    /// and style are read too.</summary>
    public int LoadClassifications(bool conCorrente)
    {
      try
      {
        JObject o = JObject.Parse(File.ReadAllText(FileCatalogo));
        // A file without a Classifications key gives an empty list, not null.
        Classifications = o["Classifications"]?.ToObject<List<Classification>>() ?? new List<Classification>();
        if (conCorrente)
        {
          corrente = (string)o["Current"] ?? "";
          stileCorrente = (string)o["CurrentStyle"] ?? "";
        }
        return 1;
      }
      catch (Exception ex)
      {
        MsgErr = diz.TrMsg("Errore nella lettura delle classificazioni: ") + ex.Message;
        return 0;
      }
    }

    public void LoadCurrent(ref string cls, ref string style)
    {
      cls = corrente;
      style = stileCorrente;
    }

    public int SaveClassifications()
    {
      try
      {
        JObject o = new JObject
        {
          ["Current"] = corrente,
          ["CurrentStyle"] = stileCorrente,
          ["Classifications"] = JArray.FromObject(Classifications),
        };
        File.WriteAllText(FileCatalogo, o.ToString(Formatting.Indented));
        return 1;
      }
      catch (Exception ex)
      {
        MsgErr = diz.TrMsg("Errore nel salvataggio delle classificazioni: ") + ex.Message;
        return 0;
      }
    }

    public void SetCurrent(string cls, string style)
    {
      // Null names become empty strings, so a later save writes "" for Current and CurrentStyle.
      corrente = cls ?? "";
      stileCorrente = style ?? "";
    }

    /// <summary>0 with MsgErr when the catalogue can't be read or saved.</summary>
    public int ShowClassificationManagerDialog()
    {
      if (LoadClassifications(true) == 0)
        return 0;
      using (FormClassificationManager f = new FormClassificationManager(this, diz))
      {
        // Closing without OK returns 1 and leaves the file untouched. The in-memory list and
        // current names may still hold what the dialog changed.
        if (f.ShowDialog() != DialogResult.OK)
          return 1;
      }
      return SaveClassifications();
    }
  }
}
