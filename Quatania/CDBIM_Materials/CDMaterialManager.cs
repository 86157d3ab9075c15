/*
 * Keeps the material catalogue, a JSON array of CDMaterial in a file under the CD path, in the
 * Materials list. LoadMaterials replaces the list from the file and SaveMaterials writes it back
 * indented. ShowMaterialsDialog runs load, then the FormMaterials editor, then save only on OK.
 * Errors give a 0 result with a translated text in ErrMsg.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;

namespace Quatania.CDBIM_Materials
{
  /// <summary>The material catalogue CD\CDBIM\Materials.json.</summary>
  public class CDMaterialManager
  {
    private readonly IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");

    public List<CDMaterial> Materials { get; set; } = new List<CDMaterial>();
    public string ErrMsg { get; set; } = "";

    public static string FileCatalogo
    {
      get { return CDProjectManager.Utils().GetCDPath() + "CDBIM\\Materials.json"; }
    }

    /// <summary>1 when read; 0 with ErrMsg otherwise.</summary>
    public int LoadMaterials()
    {
      try
      {
        // A file holding JSON null gives an empty list instead of null.
        Materials = JsonConvert.DeserializeObject<List<CDMaterial>>(File.ReadAllText(FileCatalogo)) ?? new List<CDMaterial>();
        return 1;
      }
      catch (Exception ex)
      {
        ErrMsg = diz.TrMsg("Errore nella lettura dei materiali: ") + ex.Message;
        return 0;
      }
    }

    public int SaveMaterials()
    {
      try
      {
        File.WriteAllText(FileCatalogo, JsonConvert.SerializeObject(Materials, Formatting.Indented));
        return 1;
      }
      catch (Exception ex)
      {
        ErrMsg = diz.TrMsg("Errore nel salvataggio dei materiali: ") + ex.Message;
        return 0;
      }
    }

    public List<string> GetAllCategories()
    {
      // Distinct category names in sorted order; for example, categories B, A, B give A, B.
      return Materials.Select(t => t.Category).Distinct().OrderBy(t => t).ToList();
    }

    /// <summary>0 when the catalogue can't be read or saved.</summary>
    public int ShowMaterialsDialog()
    {
      if (LoadMaterials() == 0)
        return 0;
      using (FormMaterials f = new FormMaterials(this, diz))
      {
        // Cancel returns 1 without saving; the form changes Materials only when OK succeeds.
        if (f.ShowDialog() != DialogResult.OK)
          return 1;
      }
      return SaveMaterials();
    }
  }
}
