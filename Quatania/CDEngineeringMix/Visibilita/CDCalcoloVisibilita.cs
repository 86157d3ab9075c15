using System;
using System.Collections.Generic;
using System.Linq;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix.Visibilita
{
  /// <summary>
  /// A sight-distance check from PkIniziale to PkFinale. At every step of the scenario the driver
  /// (at Offset from the axis) looks at targets ahead on the same line, one step apart, up to the
  /// required distance; the station has visibility when no sight line crosses an obstacle polyline.
  /// Stations whose required distance runs past the end of the alignment are not checked.
  /// </summary>
  public class CDCalcoloVisibilita : CDObject, ICalcoloVisibilitaVerifica
  {
    public const string LAYER = "CD-VISIBILITA";

    public string Nome { get; set; }
    public double PkIniziale { get; set; }
    public double PkFinale { get; set; }
    public double Distanza { get; set; }
    public bool Calcolato;
    public List<StazioneVisibilita> Stazioni = new List<StazioneVisibilita>();

    public int isCalculated()
    {
      if (!Calcolato)
        return 0;
      return Stazioni.All(s => s.Visibile) ? 1 : 2;
    }

    public StazioneVisibilita[] getStazioni()
    {
      return Calcolato ? Stazioni.ToArray() : null;
    }

    public int calcola(ITracciato tracciato, IScenarioVerifica scenario)
    {
      CDTracciato t = tracciato as CDTracciato;
      Stazioni.Clear();
      Calcolato = false;
      if (t == null || scenario.Passo <= 0 || Distanza <= 0)
        return 0;
      List<Point3DMgd[]> ostacoli = Ostacoli(scenario.LayerOstacoli);
      for (int i = 0; PkIniziale + i * scenario.Passo <= PkFinale + 1e-9; i++)
      {
        double pk = PkIniziale + i * scenario.Passo;
        if (Punto(t, pk, 0, out Point3DMgd a) == 0 || Punto(t, pk + Distanza, scenario.Offset, out Point3DMgd b) == 0)
          continue;
        Punto(t, pk, scenario.Offset, out Point3DMgd p);
        StazioneVisibilita s = new StazioneVisibilita { Pk = pk, Visibile = true, AsseX = a.x, AsseY = a.y, ConducenteX = p.x, ConducenteY = p.y, BersaglioX = b.x, BersaglioY = b.y, VistoX = p.x, VistoY = p.y };
        for (int j = 1; s.DistanzaVisibile < Distanza; j++)
        {
          double d = Math.Min(j * scenario.Passo, Distanza);
          Punto(t, pk + d, scenario.Offset, out Point3DMgd v);
          if (Ostacolo(p, v, ostacoli, out Point3DMgd o))
          {
            s.Visibile = false;
            s.OstacoloX = o.x;
            s.OstacoloY = o.y;
            break;
          }
          s.DistanzaVisibile = d;
          s.VistoX = v.x;
          s.VistoY = v.y;
        }
        Stazioni.Add(s);
      }
      Calcolato = true;
      return Stazioni.Count;
    }

    // linee di visibilità libere (verdi), distanze di visibilità (gialle), punti ostacolo (rossi),
    // esito lungo l'asse da una stazione alla successiva (verde o rosso) largo spessore
    public int disegnaRaggiVisuali(int visLibere, int distVis, int puntiOst, double spessore)
    {
      int n = 0;
      if (!Calcolato)
        return 0;
      for (int i = 0; i < Stazioni.Count; i++)
      {
        StazioneVisibilita s = Stazioni[i];
        if (visLibere == 1 && s.Visibile)
          n += Disegna(10020, 3, -1, s.ConducenteX, s.ConducenteY, s.BersaglioX, s.BersaglioY);
        if (distVis == 1 && s.DistanzaVisibile > 0)
          n += Disegna(10020, 2, -1, s.ConducenteX, s.ConducenteY, s.VistoX, s.VistoY);
        if (puntiOst == 1 && !s.Visibile)
          n += Disegna(10029, 1, -1, s.OstacoloX, s.OstacoloY);
        if (spessore >= 0 && i + 1 < Stazioni.Count)
          n += Disegna(10022, s.Visibile ? 3 : 1, spessore, s.AsseX, s.AsseY, Stazioni[i + 1].AsseX, Stazioni[i + 1].AsseY);
      }
      return n;
    }

    // punto alla progressiva, spostato di offset a destra dell'asse; 0 se fuori dal tracciato
    private static int Punto(CDTracciato t, double pk, double offset, out Point3DMgd p)
    {
      int r = t.PuntoAProg(pk, out Point3DMgd q, out double az);
      p = new Point3DMgd(q.x + Math.Sin(az) * offset, q.y - Math.Cos(az) * offset, 0);
      return r;
    }

    // i lati delle entità del layer (le polilinee chiuse anche dall'ultimo al primo vertice)
    private static List<Point3DMgd[]> Ostacoli(string layer)
    {
      List<Point3DMgd[]> lati = new List<Point3DMgd[]>();
      CADDatoArrayMgd trovate = new CADDatoArrayMgd();
      CADFactory.GetEntityUtils().SSGetEntity(trovate, "_X", null, null, new CADDatoArrayMgd { { 8, layer } });
      foreach (var d in trovate)
      {
        List<Point3DMgd> v = CDDatiCad.Vertici(d.GetEntityID());
        CADDatoArrayMgd chiusa = new CADDatoArrayMgd(70);
        if (v.Count > 2 && d.GetEntityID().GetDato(chiusa) == 1 && (chiusa[0].GetIntero() & 1) == 1)
          v.Add(v[0]);
        for (int i = 1; i < v.Count; i++)
          lati.Add(new[] { v[i - 1], v[i] });
      }
      return lati;
    }

    // il punto del primo ostacolo che taglia la linea da p a v
    private static bool Ostacolo(Point3DMgd p, Point3DMgd v, List<Point3DMgd[]> lati, out Point3DMgd o)
    {
      double tMin = 2;
      foreach (Point3DMgd[] l in lati)
      {
        double den = (v.x - p.x) * (l[1].y - l[0].y) - (v.y - p.y) * (l[1].x - l[0].x);
        if (den == 0)
          continue;
        double t = ((l[0].x - p.x) * (l[1].y - l[0].y) - (l[0].y - p.y) * (l[1].x - l[0].x)) / den;
        double u = ((l[0].x - p.x) * (v.y - p.y) - (l[0].y - p.y) * (v.x - p.x)) / den;
        if (t >= 0 && t <= 1 && u >= 0 && u <= 1 && t < tMin)
          tMin = t;
      }
      o = new Point3DMgd(p.x + tMin * (v.x - p.x), p.y + tMin * (v.y - p.y), 0);
      return tMin <= 1;
    }

    private static int Disegna(int tipo, int colore, double spessore, params double[] xy)
    {
      CADDatoArrayMgd dati = new CADDatoArrayMgd { { 8, LAYER }, { 62, colore } };
      for (int i = 0; i < xy.Length; i += 2)
        dati.Add(tipo == 10020 ? 10 + i / 2 : 10, new Point3DMgd(xy[i], xy[i + 1], 0));
      if (spessore >= 0)
        dati.Add(43, spessore);
      return CADFactory.GetEntityUtils().DrawEntity(out IEntityIDMgd id, tipo, dati, null) == 1 ? 1 : 0;
    }
  }
}
