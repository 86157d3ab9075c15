// Stand-in for the CAD program's command line: each prompt is printed and answered by one line of
// standard input. An empty line is Enter; "ESC" or the end of the input cancels.
using System;
using System.Globalization;
using Quatania.GenericDatoMgd;

namespace Quatania.CADFactoryMgd
{
  public static class CadInput
  {
    public const int OK = 1, INVIO = 0, ANNULLA = -1;

    // da dove arrivano le risposte: lo standard input, o la coda di righe del programma ospite
    public static Func<string> Sorgente = () => Console.In.ReadLine();

    public static int Leggi(string prompt, out string riga)
    {
      Console.Write(prompt);
      Console.Out.Flush();
      riga = Sorgente();
      Console.WriteLine(riga ?? "ESC");
      if (riga == null || riga.Trim().Equals("ESC", StringComparison.OrdinalIgnoreCase))
      {
        riga = null;
        return ANNULLA;
      }
      riga = riga.Trim();
      return riga.Length == 0 ? INVIO : OK;
    }

    public static bool Numero(string s, out double v)
    {
      return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
    }

    // "x,y[,z]"
    public static Point3DMgd Punto(string s)
    {
      string[] c = s.Split(',');
      if (c.Length < 2 || !Numero(c[0], out double x) || !Numero(c[1], out double y))
        return null;
      double z = 0;
      if (c.Length > 2 && !Numero(c[2], out z))
        return null;
      return new Point3DMgd(x, y, z);
    }
  }
}
