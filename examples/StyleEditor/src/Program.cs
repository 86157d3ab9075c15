using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quatania.CDChartElements;
using Quatania.CDStyle;
using Quatania.ProjectManager;

namespace Quatania.Examples.StyleEditor
{
  /// <summary>
  /// Hosts the style editor with two groups of sample data. The styles are the XML files of
  /// the folder given as argument (default: Stili\ of the CD folder); the dock layout is kept in
  /// StyleEditor.layout.xml of the CD folder. "Esporta CAD" prints the style here.
  /// </summary>
  public static class Program
  {
    [STAThread]
    public static void Main(string[] args)
    {
      string stili = args.Length > 0 ? args[0] : CDProjectManager.Utils().GetCDPath() + "Stili";
      stili = Path.GetFullPath(stili).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
      Directory.CreateDirectory(stili);
      Application.EnableVisualStyles();
      Form f = new Form { Text = "Editor degli stili", Size = new Size(1100, 750) };
      CDStyleControl editor = new CDStyleControl { Dock = DockStyle.Fill };
      f.Controls.Add(editor);
      editor.LayerNames.AddRange(new[] { "0", "GRAFICI", "TESTI" });
      editor.TextStyleNames.AddRange(new[] { "Standard", "Romans" });
      editor.LineTypeNames.AddRange(new[] { "Continuous", "Dash", "Dot" });
      editor.AddProceduresGroup(DatiEsempio.Gruppo("Stato attuale", "Scenario Corrente", 0));
      editor.AddProceduresGroup(DatiEsempio.Gruppo("Variante A", "Variante A", 40));
      editor.CADExport += (s, stile) => Console.WriteLine(Descrivi(stile));
      editor.MissedGroups += (s, gruppi) => Console.WriteLine("Gruppi non caricati: " + string.Join(", ", gruppi));
      editor.OnColorChanged += e =>
      {
        // "indice,R,G,B": l'host sceglie il colore e lo restituisce come "R,G,B"
        string[] c = e.RGBColor.Split(',');
        using (ColorDialog cd = new ColorDialog())
        {
          if (c.Length == 4)
            cd.Color = Color.FromArgb(int.Parse(c[1]), int.Parse(c[2]), int.Parse(c[3]));
          if (cd.ShowDialog(f) == DialogResult.OK)
            e.RGBColor = cd.Color.R + "," + cd.Color.G + "," + cd.Color.B;
        }
      };
      string layout = CDProjectManager.Utils().GetCDPath() + "StyleEditor.layout.xml";
      f.Load += (s, e) =>
      {
        editor.LoadState(layout);
        editor.StylesPath = stili;
      };
      f.FormClosing += (s, e) => editor.SaveState(layout);
      Application.Run(f);
    }

    public static string Descrivi(IChartStyle stile)
    {
      string testo = "CADExport: " + stile.Name + " [" + stile.FirstProg + " - " + stile.LastProg + "] scala 1:" + stile.CADScale;
      foreach (IChartProcedure p in stile.Procedures)
      {
        testo += Environment.NewLine + "  " + p.Name + " (" + p.ChartType + ")";
        for (int i = 0; i < p.Count(); i++)
          testo += Environment.NewLine + "    " + p[i].Name + " " + p[i].Code + ": " + p[i].Count() + " punti";
      }
      return testo;
    }
  }
}
