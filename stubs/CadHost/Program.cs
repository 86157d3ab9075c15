// Stand-in for the CAD program's command line (the CAD program itself is not rebuilt): loads a
// drawing, loads the parts from its own folder, lists their commands and runs them, reading the
// commands and the answers to their prompts from standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.ProjectManager;

namespace CadHost
{
  public static class Program
  {
    private static readonly BlockingCollection<string> righe = new BlockingCollection<string>();
    private static readonly SortedDictionary<string, Action> comandi = new SortedDictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
    private static bool inEsecuzione;

    [STAThread]
    public static int Main(string[] args)
    {
      string cdPath = CDProjectManager.Utils().GetCDPath();
      CadDrawing.Current = CaricaDisegno(args.Length > 0 ? args[0] : null, cdPath);
      CaricaComandi(cdPath);
      Console.WriteLine("Comandi: " + string.Join(" ", comandi.Keys));
      Console.WriteLine("Altri: LIST, SAVE [file], QUIT");

      CadInput.Sorgente = () => righe.Take();
      Thread lettore = new Thread(() =>
      {
        string r;
        while ((r = Console.In.ReadLine()) != null)
          righe.Add(r);
        righe.Add("QUIT");
      }) { IsBackground = true };
      lettore.Start();

      Application.EnableVisualStyles();
      System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
      timer.Tick += (s, e) =>
      {
        if (inEsecuzione || !righe.TryTake(out string riga))
          return;
        inEsecuzione = true;
        try
        {
          if (!Esegui(riga.Trim()))
          {
            timer.Stop();
            Application.Exit();
          }
        }
        finally
        {
          inEsecuzione = false;
        }
      };
      timer.Start();
      Application.Run();
      return 0;
    }

    // il disegno dato, con le variabili e le tabelle del disegno modello che non ha
    public static CadDrawing CaricaDisegno(string file, string cdPath)
    {
      string modello = Path.Combine(cdPath, "Template.json");
      CadDrawing template = File.Exists(modello) ? CadDrawing.Load(modello) : new CadDrawing();
      template.FileName = "";
      if (string.IsNullOrEmpty(file))
        return template;
      CadDrawing d = File.Exists(file) ? CadDrawing.Load(file) : new CadDrawing { FileName = file };
      foreach (var v in template.Variabili.Where(v => !d.Variabili.ContainsKey(v.Key)))
        d.Variabili[v.Key] = v.Value;
      foreach (var t in template.Tabelle.Where(t => d.TrovaRecord(t.Tabella, t.Nome) == null))
        d.Tabelle.Add(t);
      return d;
    }

    private static void CaricaComandi(string cdPath)
    {
      foreach (string dll in Directory.GetFiles(cdPath, "*.dll"))
      {
        Assembly a;
        try
        {
          a = Assembly.LoadFrom(dll);
          foreach (Type t in a.GetTypes())
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
            {
              var attr = m.GetCustomAttributesData().FirstOrDefault(c => c.AttributeType.Name == "CommandMethodAttribute");
              if (attr != null)
              {
                MethodInfo metodo = m;
                comandi[(string)attr.ConstructorArguments[0].Value] = () => metodo.Invoke(metodo.IsStatic ? null : Activator.CreateInstance(metodo.DeclaringType), null);
              }
            }
        }
        catch (Exception)
        {
          // non è un modulo .NET dei comandi
        }
      }
      string tabella = Path.Combine(cdPath, "CadHost.commands");
      if (!File.Exists(tabella))
        return;
      foreach (string riga in File.ReadAllLines(tabella))
      {
        string[] c = riga.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (c.Length < 4 || c[0].StartsWith("#"))
          continue;
        string[] voce = c;
        comandi[voce[0]] = () =>
        {
          Type t = Assembly.LoadFrom(Path.Combine(cdPath, voce[1])).GetType(voce[2], true);
          MethodInfo m = t.GetMethod(voce[3], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
          object[] argomenti = voce.Length > 4 ? new object[] { Convert.ChangeType(voce[4], m.GetParameters()[0].ParameterType) } : null;
          m.Invoke(null, argomenti);
        };
      }
    }

    private static bool Esegui(string riga)
    {
      if (riga.Length == 0)
        return true;
      string[] parti = riga.Split(new[] { ' ' }, 2);
      string nome = parti[0].ToUpperInvariant();
      if (nome == "QUIT")
        return false;
      if (nome == "LIST")
      {
        Elenca();
        return true;
      }
      if (nome == "SAVE")
      {
        string file = parti.Length > 1 ? parti[1].Trim() : CadDrawing.Current.FileName;
        CadDrawing.Current.Save(file);
        Console.WriteLine("Salvato " + file);
        return true;
      }
      if (!comandi.TryGetValue(nome, out Action comando))
      {
        Console.WriteLine("Comando sconosciuto: " + nome);
        return true;
      }
      Console.WriteLine("Comando: " + nome);
      try
      {
        comando();
      }
      catch (Exception ex)
      {
        Console.WriteLine("Errore nel comando " + nome + ": " + (ex.InnerException ?? ex));
      }
      Console.WriteLine("Fine comando: " + nome);
      return true;
    }

    private static void Elenca()
    {
      foreach (CadEntity e in CadDrawing.Current.Entita.Where(e => !e.Cancellata))
      {
        Console.WriteLine(e.Handle + " " + (CadDrawing.NomiTipi.TryGetValue(e.Tipo, out string n) ? n : e.Tipo.ToString())
          + " " + CadDrawing.ScriviDati(e.Dati).ToString(Newtonsoft.Json.Formatting.None));
        foreach (var x in e.XData)
          Console.WriteLine("  xdata " + x.Key + " " + CadDrawing.ScriviDati(x.Value).ToString(Newtonsoft.Json.Formatting.None));
      }
    }
  }
}
