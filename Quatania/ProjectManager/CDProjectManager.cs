using System.IO;
using System.Linq;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;

namespace Quatania.ProjectManager
{
  public static class CDProjectManager
  {
    private static readonly CDProjectUtils utils = new CDProjectUtils();

    public static bool IsCDInizializzato()
    {
      return Directory.Exists(utils.GetCDPath());
    }

    public static CDProjectUtils Utils()
    {
      return utils;
    }

    // tipo di progetto con cui il CAD avvia un comando (l'argomento dei punti di ingresso)
    public enum ActivationChoiceTypes
    {
      CLASSIC_2D_PROJECT = 0,
      CLASSIC_CIVILDESIGN_PROJECT = 1,
    }
  }

  public class CDProjectUtils
  {
    // cartella di installazione: quella di Quatania.dll
    public string GetCDPath()
    {
      return Path.GetDirectoryName(typeof(CDProjectUtils).Assembly.Location) + Path.DirectorySeparatorChar;
    }

    // variabili del CAD: 1 se trovata
    public int GetSym(string nome, CADDatoArrayMgd result)
    {
      if (!CadDrawing.Current.Variabili.TryGetValue(nome, out CADDatoArrayMgd v))
        return 0;
      foreach (var d in v)
        result.Add(CadEntityID.Copia(d));
      return 1;
    }

    public int PutSym(string nome, CADDatoArrayMgd valore)
    {
      var copia = new CADDatoArrayMgd();
      foreach (var d in valore)
        copia.Add(CadEntityID.Copia(d));
      CadDrawing.Current.Variabili[nome] = copia;
      return 1;
    }

    // ambiente attivo (2 tracciato, 4 profilo) e oggetto attivo (il suo handle): variabili
    // CDAMBIENTE e CDOGGATTIVO del disegno; 0 e null se mancano
    public int GetAmbienteAttivo()
    {
      CADDatoArrayMgd v = new CADDatoArrayMgd();
      return GetSym("CDAMBIENTE", v) == 1 && v.GetCount() > 0 ? v[0].GetIntero() : 0;
    }

    public IEntityIDMgd GetOggettoAttivo()
    {
      CADDatoArrayMgd v = new CADDatoArrayMgd();
      if (GetSym("CDOGGATTIVO", v) != 1 || v.GetCount() == 0)
        return null;
      CadEntity e = CadDrawing.Current.TrovaEntita(v[0].GetStringa() ?? "");
      return e == null ? null : CadDrawing.Current.Id(e);
    }

    // il file del disegno corrente con il suo percorso; un disegno senza nome è nella cartella corrente
    public string GetCurDocFullFileName()
    {
      return Path.GetFullPath(string.IsNullOrEmpty(CadDrawing.Current.FileName) ? "Disegno1.json" : CadDrawing.Current.FileName);
    }
  }
}
