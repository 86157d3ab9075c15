/*
 * Reads CIVIL Design variable definitions from VARDEFCD.SET into a list of Variabile, sends edited
 * ones to CAD and rewrites the file, and restores the file from VARDEFCD.default when its line
 * count is off. LeggiVariabili must run first, because it sets both file paths used by
 * SalvaVariabili and RipristinaVariabili.
 */
using System;
using System.IO;
using Quatania.CADInterfaceMgd;
using Quatania.ProjectManager;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace cdvarmgd
{
  public class VarMgd
  {
    public List<Variabile> Variabili { get => variabili; set => variabili = value; }

    private string varFile = "";
    private string varFileDefault = "";

    private List<Variabile> variabili = new List<Variabile>();

    private IDizionarioMgd diz = null;

    /// <summary>
    /// Set only while RipristinaVariabili rereads, so a malformed default file cannot start another
    /// restore and recurse without end.
    /// </summary>
    private bool inRipristino = false;

    public VarMgd(IDizionarioMgd _diz)
    {
      diz = _diz;
    }

    // lettura variabili da disco, ritorna 1 se ok, 0 altrimenti
    public int LeggiVariabili()
    {
      varFile = varFileDefault = CDProjectManager.Utils().GetCDPath();
      varFile += "VARDEFCD.SET";
      varFileDefault += "VARDEFCD.default";
      if (!File.Exists(varFile))
        return 0;
      StreamReader sr = new StreamReader(varFile);
      int nr_tot = 0, rem = 0;
      if (!(sr is null))
      {
        int nr = 0;
        Variabile v = new Variabile();
        while (!sr.EndOfStream)
        {
          string line = sr.ReadLine();
          if (line == "" || line == "\r\n" || line == "\n")
            continue;
          if (nr == 0)
            v.Nome = line;
          else if (nr == 1)
            v.Valore = line;
          else if (nr == 2) // valori possibili
          {
            // The third line is a numeric type keyword, matched in any case and stored lower-case,
            // or else the allowed values of a string variable.
            if (line.ToLower() == "integer" || line.ToLower() == "real")
              v.Tipo = line.ToLower();
            else
            {
              v.ValoriPossibili = line;
              v.Tipo = "string";
            }
          }
          else if (nr == 3)
          {
            v.Descrizione = line;
            // Category is the text before the first colon, so "Strade: larghezza" gives "Strade";
            // without a colon the translated "Altro" is used.
            int CategoryEndIndex = line.IndexOf(":");
            if (CategoryEndIndex < 0)
              v.Categoria = diz.TrMsg("Altro");
            else
              v.Categoria = line.Substring(0, CategoryEndIndex);
            // A record is added only on its fourth line, so a trailing partial record is dropped.
            Variabili.Add(v);
            v = new Variabile();
            nr = -1;
          }
          nr++;
          nr_tot++;
        }
        sr.Close();
      }
      // nr_tot counts non-empty lines; 10 lines give 2 records and remainder 2, which triggers a
      // restore.
      Math.DivRem(nr_tot, 4, out rem);
      if (rem != 0 && !inRipristino) // se mancano record oppure ce ne sono di troppo => rileggo file default
      {
        RipristinaVariabili();
      }
      return 1;
    }

    // salvataggio variabili su CD e su disco, ritorna 1 se ok, 0 altrimenti
    public int SalvaVariabili()
    {
      // Only modified variables go to CAD, each as a one-element array at index 1 converted by
      // Tipo, with reals parsed in the invariant culture.
      List<Variabile> variabiliModificate = variabili.Where(t => t.Modificata).ToList();
      foreach (Variabile v in variabiliModificate)
      {
        CADDatoArrayMgd vtmp = new CADDatoArrayMgd();
        if (v.Tipo == "integer")
          vtmp.Add(1, Convert.ToInt32(v.Valore));
        else if (v.Tipo == "real")
          vtmp.Add(1, Convert.ToDouble(v.Valore, System.Globalization.CultureInfo.InvariantCulture));
        else
          vtmp.Add(1, v.Valore);
        CDProjectManager.Utils().PutSym(v.Nome, vtmp);
      }
      // The whole list is rewritten in the four-line layout LeggiVariabili reads.
      StreamWriter sw = new StreamWriter(varFile);
      if (sw == null)
        return 0;
      variabili.ForEach(t =>
      {
        sw.WriteLine(t.Nome);
        sw.WriteLine(t.Valore);
        if (t.Tipo == "integer" || t.Tipo == "real")
          sw.WriteLine(t.Tipo);
        else
          sw.WriteLine(t.ValoriPossibili);
        sw.WriteLine(t.Descrizione);
      });
      sw.Close();
      return 1;
    }

    // ripristino file default, ritorna 1 se ok, 0 altrimenti
    public int RipristinaVariabili()
    {
      try
      {
        // If LeggiVariabili has not run, the default path is empty, the copy throws and 0 is
        // returned.
        File.Copy(varFileDefault, varFile, true);
      }
      catch
      {
        return 0;
      }

      // Needed because LeggiVariabili appends without emptying the list.
      variabili.Clear();
      inRipristino = true;
      try
      {
        LeggiVariabili();
      }
      finally
      {
        inRipristino = false;
      }
      return 1;
    }
  }
}
