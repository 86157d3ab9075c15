using System;
using System.Collections.Generic;
using System.Linq;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix;
using Quatania.CDFoundationMix.Group;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.Rotatorie3D
{
  /// <summary>
  /// An edge line of the roundabout: its plan (the vertices of its 2D polyline, the progressive
  /// running along them) and its heights, computed by the calculation mode from the points of the
  /// mode's group: by vertices (interpolated along the progressive), by a plane (fitted through
  /// the points, or parallel to the ring of its side plus a height), by cross slope from the ring
  /// of another side. The reference points are compared with the computed heights.
  /// </summary>
  public class Ciglio3D : ICiglio3D
  {
    internal readonly Rotatoria3D rotatoria;
    internal IEntityIDMgd id2D, id3D;
    internal string descrizione;
    internal int codice;
    internal double quotaBase;
    internal List<Point3DMgd> vertici = new List<Point3DMgd>();
    internal List<double> progVertici = new List<double>();
    internal int tipoCalcolo = DatiConst.TIPO_CALCOLO_VERTICE;
    internal int profRif;
    internal int usaPianoParallelo;
    internal double diffQuotaPiani;
    internal double progEvidenziata = -1;
    internal readonly GruppoPunti[] gruppi = new GruppoPunti[5];
    private readonly int[] visualizza = { 0, 1, 0, 0, 1 };
    // il ciglio in calcolo: un riferimento circolare prende la quota di base
    private bool inCalcolo;

    internal Ciglio3D(Rotatoria3D _rotatoria)
    {
      rotatoria = _rotatoria;
      for (int t = 1; t <= 4; t++)
        gruppi[t] = new GruppoPunti(this, t);
    }

    internal void Geometria(List<Point3DMgd> v)
    {
      vertici = v;
      progVertici = CDDatiCad.Progressive(v);
    }

    internal Point3DMgd Punto(double s)
    {
      int i = 1;
      while (i < vertici.Count - 1 && s > progVertici[i])
        i++;
      double l = progVertici[i] - progVertici[i - 1];
      double t = l == 0 ? 0 : Math.Max(0, Math.Min(1, (s - progVertici[i - 1]) / l));
      if (t == 1)
        return new Point3DMgd(vertici[i].x, vertici[i].y, 0);
      return new Point3DMgd(vertici[i - 1].x + t * (vertici[i].x - vertici[i - 1].x), vertici[i - 1].y + t * (vertici[i].y - vertici[i - 1].y), 0);
    }

    // progressiva del punto del ciglio più vicino a pt; restituisce la distanza
    internal double Proietta(Point3DMgd pt, out double s)
    {
      return CDDatiCad.Proietta(vertici, progVertici, pt, out s);
    }

    // valore dei punti del gruppo interpolato lungo la progressiva (costante oltre gli estremi)
    internal double Interpola(GruppoPunti g, double s, double vuoto)
    {
      List<PuntoCiglio> p = g.punti.OrderBy(x => x.prog).ToList();
      if (p.Count == 0)
        return vuoto;
      if (s <= p[0].prog)
        return p[0].valore;
      for (int i = 1; i < p.Count; i++)
        if (s <= p[i].prog)
        {
          double l = p[i].prog - p[i - 1].prog;
          return l == 0 ? p[i].valore : p[i - 1].valore + (s - p[i - 1].prog) / l * (p[i].valore - p[i - 1].valore);
        }
      return p[p.Count - 1].valore;
    }

    internal double Quota(double s)
    {
      return Quota(tipoCalcolo, s);
    }

    internal double Quota(int modo, double s)
    {
      if (inCalcolo)
        return quotaBase;
      inCalcolo = true;
      try
      {
        if (modo == DatiConst.TIPO_CALCOLO_PIANO)
        {
          double[] piano = Piano();
          Point3DMgd p = Punto(s);
          return piano[0] + piano[1] * p.x + piano[2] * p.y;
        }
        if (modo == DatiConst.TIPO_CALCOLO_PENDENZA)
        {
          Ciglio3D rif = rotatoria.Anello(profRif);
          if (rif == null || rif == this)
            return quotaBase;
          double d = rif.Proietta(Punto(s), out double sRif);
          return rif.Quota(sRif) + Interpola(gruppi[DatiConst.TIPO_CALCOLO_PENDENZA], s, 0) / 100 * d;
        }
        return Interpola(gruppi[DatiConst.TIPO_CALCOLO_VERTICE], s, quotaBase);
      }
      finally
      {
        inCalcolo = false;
      }
    }

    // z = a + b x + c y: per i punti del piano, o parallelo all'anello del suo lato più la differenza
    internal double[] Piano()
    {
      Ciglio3D anello = rotatoria.Anello(codice);
      List<Point3DMgd> punti = new List<Point3DMgd>();
      double diff = 0;
      if (usaPianoParallelo == 1 && anello != null && anello != this)
      {
        foreach (double s in anello.progVertici)
        {
          Point3DMgd p = anello.Punto(s);
          punti.Add(new Point3DMgd(p.x, p.y, anello.Quota(s)));
        }
        diff = diffQuotaPiani;
      }
      else
        foreach (PuntoCiglio pc in gruppi[DatiConst.TIPO_CALCOLO_PIANO].punti)
        {
          Point3DMgd p = Punto(pc.prog);
          punti.Add(new Point3DMgd(p.x, p.y, pc.valore));
        }
      double[] piano = Regressione(punti, quotaBase);
      piano[0] += diff;
      return piano;
    }

    // piano ai minimi quadrati; con punti allineati la pendenza lungo la loro direzione
    internal static double[] Regressione(List<Point3DMgd> p, double vuoto)
    {
      int n = p.Count;
      if (n == 0)
        return new[] { vuoto, 0, 0 };
      double mx = p.Average(q => q.x), my = p.Average(q => q.y), mz = p.Average(q => q.z);
      double sxx = 0, sxy = 0, syy = 0, sxz = 0, syz = 0;
      foreach (Point3DMgd q in p)
      {
        double dx = q.x - mx, dy = q.y - my, dz = q.z - mz;
        sxx += dx * dx; sxy += dx * dy; syy += dy * dy; sxz += dx * dz; syz += dy * dz;
      }
      double det = sxx * syy - sxy * sxy;
      double b, c;
      if (Math.Abs(det) > 1e-9 * Math.Max(1, (sxx + syy) * (sxx + syy)))
      {
        b = (sxz * syy - syz * sxy) / det;
        c = (syz * sxx - sxz * sxy) / det;
      }
      else
      {
        // direzione principale dei punti
        double ux = sxx >= syy ? sxx : sxy, uy = sxx >= syy ? sxy : syy, l = Math.Sqrt(ux * ux + uy * uy);
        ux = l == 0 ? 0 : ux / l;
        uy = l == 0 ? 0 : uy / l;
        double g = 0, q2 = 0;
        foreach (Point3DMgd q in p)
        {
          double t = (q.x - mx) * ux + (q.y - my) * uy;
          g += t * (q.z - mz);
          q2 += t * t;
        }
        g = q2 == 0 ? 0 : g / q2;
        b = g * ux;
        c = g * uy;
      }
      return new[] { mz - b * mx - c * my, b, c };
    }

    // progressive dei vertici 3D: i vertici del ciglio e i punti del modo di calcolo
    internal List<double> Progressive(int modo)
    {
      IEnumerable<double> s = progVertici;
      if (modo != DatiConst.TIPO_CALCOLO_PIANO)
        s = s.Concat(gruppi[modo].punti.Select(p => p.prog));
      List<double> progs = new List<double>();
      foreach (double x in s.Where(x => x >= 0 && x <= getLunghezza()).OrderBy(x => x))
        if (progs.Count == 0 || x - progs[progs.Count - 1] > 1e-6)
          progs.Add(x);
      return progs;
    }

    internal void RicalcolaVerifica()
    {
      foreach (PuntoCiglio p in gruppi[DatiConst.TIPO_CALCOLO_VERIFICA].punti)
        p.quotaCiglio = Quota(p.prog);
    }

    public string getDescrizione() { return descrizione; }
    public double getLunghezza() { return progVertici[progVertici.Count - 1]; }
    public int getCodiceEnum() { return codice; }
    public int getTipoCalcolo() { return tipoCalcolo; }
    // il gruppo del modo di calcolo si vede sul grafico (la finestra non lo lascia nascondere)
    public void setTipoCalcolo(int _tipoCalcolo)
    {
      tipoCalcolo = _tipoCalcolo;
      setVisualizzaSuGrafico(DatiConst.GRUPPO_PUNTI + tipoCalcolo, 1);
    }
    public void setProfRif(int _codice) { profRif = _codice; }
    public ICiglio3D getCiglioRif() { return rotatoria.Anello(profRif); }

    public IGroup getPunti(int _tipoCalcolo)
    {
      return _tipoCalcolo >= 1 && _tipoCalcolo <= 4 ? gruppi[_tipoCalcolo] : null;
    }

    // vertici, piano e una pendenza trasversale dall'anello di ogni altro lato (codice + modo)
    public int getTipiCalcolo(CADDatoArrayMgd tipi)
    {
      IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("Rotatorie3D.dll");
      tipi.Add(DatiConst.TIPO_CALCOLO_VERTICE, diz.TrMsg("Vertici del profilo"));
      tipi.Add(DatiConst.TIPO_CALCOLO_PIANO, diz.TrMsg("Piano"));
      foreach (int c in rotatoria.cigli.Select(x => x.codice).Distinct().OrderBy(x => x))
      {
        Ciglio3D anello = rotatoria.Anello(c);
        if (anello != this)
          tipi.Add(c + DatiConst.TIPO_CALCOLO_PENDENZA, diz.TrMsg("Pendenza trasversale da") + " " + anello.descrizione);
      }
      return tipi.GetCount();
    }

    // il profilo del ciglio col modo del gruppo: x progressiva, y quota
    public CADDatoArrayMgd getPuntiAltCiglio(int tipoGruppo)
    {
      int modo = tipoGruppo - DatiConst.GRUPPO_PUNTI;
      if (modo < 1 || modo > 3 || (modo == DatiConst.TIPO_CALCOLO_PENDENZA && rotatoria.Anello(profRif) == null))
        return null;
      CADDatoArrayMgd arr = new CADDatoArrayMgd();
      foreach (double s in Progressive(modo))
        arr.Add(10, new Point3DMgd(s, Quota(modo, s), 0));
      return arr;
    }

    public int getVisualizzaSuGrafico(int tipoGruppo)
    {
      int modo = tipoGruppo - DatiConst.GRUPPO_PUNTI;
      return modo >= 1 && modo <= 4 ? visualizza[modo] : 0;
    }

    public void setVisualizzaSuGrafico(int tipoGruppo, int _visualizza)
    {
      int modo = tipoGruppo - DatiConst.GRUPPO_PUNTI;
      if (modo >= 1 && modo <= 4)
        visualizza[modo] = _visualizza;
    }

    public int getUsaPianoParallelo() { return usaPianoParallelo; }
    public void setUsaPianoParallelo(int usa) { usaPianoParallelo = usa; }
    public void setDiffQuotaPiani(double diff) { diffQuotaPiani = diff; }

    // il CAD non ha qui un'evidenziazione: resta la progressiva, -1 nessuna
    public void highlight(double prog) { progEvidenziata = prog; }

    // 1 se il punto è sul ciglio (entro il 5 per mille della sua lunghezza)
    public int getProgDaPunto(ref double prog, Point3DMgd pt)
    {
      if (pt == null || Proietta(pt, out double s) > Math.Max(0.05, getLunghezza() * 0.005))
        return 0;
      prog = s;
      return 1;
    }
  }
}
