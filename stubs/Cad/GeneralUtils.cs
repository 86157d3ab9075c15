// Stand-in for the CAD program's general utilities: prompts on the command line, the current
// drawing; display calls do nothing.
using System;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.CADFactoryMgd
{
  public class GeneralUtils : IGeneralUtilsMgd
  {
    public void Prompt(string msg) { Console.Write(msg); }
    public void UpdateDisplay() { }
    public int LockCurDoc(bool lockDoc) { return 1; }

    public int GetPoint(Point3DMgd basePt, string prompt, out Point3DMgd pt)
    {
      pt = null;
      while (true)
      {
        int r = CadInput.Leggi(prompt, out string riga);
        if (r != CadInput.OK)
          return r;
        pt = CadInput.Punto(riga);
        if (pt != null)
          return 5100;
        Console.WriteLine("Punto non valido (x,y[,z]).");
      }
    }

    public int GetInt(string prompt, ref int valore)
    {
      while (true)
      {
        int r = CadInput.Leggi(prompt, out string riga);
        if (r != CadInput.OK)
          return r;
        if (int.TryParse(riga, out int v))
        {
          valore = v;
          return 1;
        }
        Console.WriteLine("Intero non valido.");
      }
    }

    public int GetReal(string prompt, ref double valore)
    {
      while (true)
      {
        int r = CadInput.Leggi(prompt, out string riga);
        if (r != CadInput.OK)
          return r;
        if (CadInput.Numero(riga, out double v))
        {
          valore = v;
          return 1;
        }
        Console.WriteLine("Numero non valido.");
      }
    }

    public int GetString(int spazi, string prompt, out string valore)
    {
      int r = CadInput.Leggi(prompt, out valore);
      if (r == CadInput.ANNULLA)
        return r;
      return 1;
    }

    public int GetCurDb(out IDatabaseMgd db)
    {
      db = CadDrawing.Current;
      return 1;
    }

    public int Zoom(Point3DMgd pt1, Point3DMgd pt2, string opzione) { return 1; }

    // un file di disegno (.dwg) è un disegno JSON
    public int ReadDbFromFile(out IDatabaseMgd db, string file)
    {
      db = System.IO.File.Exists(file) ? CadDrawing.Load(file) : null;
      return db == null ? 0 : 1;
    }
  }
}
