/*
 * Switches the CAD's object snap off around a command and puts it back, tells whether the active
 * environment is number 4, and fills name lists from the drawing's line type, layer and dimension
 * style tables and from the entities inside a profile title block. impostaVarStd and ripristinaVar
 * share the salvate map, so they work as a pair: a second impostaVarStd before the restore would
 * save the already zeroed value over the first one.
 */
using System.Collections.Generic;
using Quatania.CADInterfaceMgd;
using Quatania.ProjectManager;

namespace Quatania.CDEngineeringMix.Tracciato
{
  public static class utility
  {
    // variabili del CAD che i comandi vogliono a 0 (gli snap non spostano i punti disegnati)
    private static readonly string[] variabiliStd = { "OSMODE" };
    /// <summary>
    /// Old values by variable name, kept from impostaVarStd until ripristinaVar writes them back.
    /// </summary>
    private static readonly Dictionary<string, CADDatoArrayMgd> salvate = new Dictionary<string, CADDatoArrayMgd>();

    public static void impostaVarStd()
    {
      foreach (string nome in variabiliStd)
      {
        CADDatoArrayMgd v = new CADDatoArrayMgd();
        // A variable GetSym cannot read is neither saved nor changed, so ripristinaVar leaves it
        // alone.
        if (CDProjectManager.Utils().GetSym(nome, v) != 1)
          continue;
        salvate[nome] = v;
        CDProjectManager.Utils().PutSym(nome, new CADDatoArrayMgd { { 1, 0 } });
      }
    }

    public static void ripristinaVar()
    {
      foreach (var v in salvate)
        CDProjectManager.Utils().PutSym(v.Key, v.Value);
      // Emptying the map makes a second ripristinaVar without a new impostaVarStd do nothing.
      salvate.Clear();
    }

    public static bool verificaAmbienteProfilo()
    {
      return CDProjectManager.Utils().GetAmbienteAttivo() == 4;
    }

    // tabelle del disegno: tipi di linea, layer, stili di quota
    private const int TAB_TIPILINEA = 10050, TAB_LAYER = 10051, TAB_STILIQUOTA = 10054;

    private static int LoadTable(int tabella, List<string> nomi)
    {
      CADDatoArrayMgd a = new CADDatoArrayMgd();
      // Names are appended to the caller's list, which is not cleared first.
      Quatania.CADFactoryMgd.CADFactory.GetTableUtils().GetTableRecordNames(tabella, a);
      foreach (var d in a)
        nomi.Add(d.GetStringa());
      // The result is the number of records in the table, not the size of the list.
      return a.GetCount();
    }

    public static int LoadLineTypes(ref List<string> tipiLinea)
    {
      return LoadTable(TAB_TIPILINEA, tipiLinea);
    }

    public static int LoadLayers(ref List<string> layers)
    {
      return LoadTable(TAB_LAYER, layers);
    }

    // corrente: lo stile di quota attivo (variabile DIMSTYLE), "" se manca
    public static int LoadDimStyles(ref List<string> stili, ref string corrente)
    {
      CADDatoArrayMgd v = new CADDatoArrayMgd();
      corrente = CDProjectManager.Utils().GetSym("DIMSTYLE", v) == 1 && v.GetCount() > 0 ? v[0].GetStringa() : "";
      return LoadTable(TAB_STILIQUOTA, stili);
    }

    // i layer delle entità disegnate dentro il cartiglio di profilo (non degli oggetti CD); 0 senza
    // cartiglio
    public static int LoadLayerProfilo(ref List<string> layers, GestOggetto.IGestioneOggettoMgd cartiglio)
    {
      GestOggetto.CDCartiglioProfilo c = cartiglio as GestOggetto.CDCartiglioProfilo;
      if (c == null || !c.isValido())
        return 0;
      CADDatoArrayMgd tutte = new CADDatoArrayMgd();
      Quatania.CADFactoryMgd.CADFactory.GetEntityUtils().SSGetEntity(tutte, "_X", null, null, null);
      foreach (var d in tutte)
      {
        List<Quatania.GenericDatoMgd.Point3DMgd> v = CDDatiCad.Vertici(d.GetEntityID());
        string layer = CDDatiCad.Layer(d.GetEntityID());
        // An entity counts only if it has vertices, c.Contiene holds for every one of them, and it
        // has no xdata of CDDatiCad.APP_RR; each layer is added once.
        if (v.Count > 0 && v.TrueForAll(c.Contiene) && d.GetEntityID().GetXData(CDDatiCad.APP_RR, new CADDatoArrayMgd()) != 1 && !layers.Contains(layer))
          layers.Add(layer);
      }
      // The count includes any names already in the list before the call.
      return layers.Count;
    }
  }
}
