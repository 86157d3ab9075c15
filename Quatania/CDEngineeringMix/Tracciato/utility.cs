using System.Collections.Generic;
using Quatania.CADInterfaceMgd;
using Quatania.ProjectManager;

namespace Quatania.CDEngineeringMix.Tracciato
{
  public static class utility
  {
    // variabili del CAD che i comandi vogliono a 0 (gli snap non spostano i punti disegnati)
    private static readonly string[] variabiliStd = { "OSMODE" };
    private static readonly Dictionary<string, CADDatoArrayMgd> salvate = new Dictionary<string, CADDatoArrayMgd>();

    public static void impostaVarStd()
    {
      foreach (string nome in variabiliStd)
      {
        CADDatoArrayMgd v = new CADDatoArrayMgd();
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
      salvate.Clear();
    }

    public static bool verificaAmbienteProfilo()
    {
      return CDProjectManager.Utils().GetAmbienteAttivo() == 4;
    }
  }
}
