/*
 * Reads an alignment from a polyline carrying PD xdata. Carica keeps the vertices, the cumulative
 * length at each vertex (prog) and the start chainage pkIni, so a chainage is pkIni plus the
 * distance along the polyline. PuntoAProg turns a chainage into a point and direction; the section
 * drawing, getDatiAProg and CDSezione.GetMatrix3DSezTr build on it. Plan sections are two-point
 * polylines whose PD xdata stores the internal name of their alignment at position 2.
 * DisegnaSezionePlanimetrica writes that xdata, and caricaSezioniPlanimetriche and
 * DisegnaSezioniPlanimetriche use it to find the sections of this alignment.
 */
using System;
using System.Collections.Generic;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDFoundationMix;
using Quatania.CDFoundationMix.Group;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix.Tracciato
{
  /// <summary>
  /// An alignment: a polyline with xdata CD-CIVIL_DESIGN-CD-PD (class, name, internal name, start
  /// chainage). The chainage runs along its straight segments from the first vertex.
  /// </summary>
  public class CDTracciato : CDObject, ITracciato
  {
    public IEntityIDMgd Id;
    private string nome;
    private string nomeInterno;
    private double pkIni;
    private List<Point3DMgd> vertici;
    // progressiva di ogni vertice dall'inizio
    private List<double> prog;

    private CDTracciato()
    {
      classe = (int)coreClass.CD_CLS_TRACCIATO;
    }

    // null se l'entità non è un tracciato
    public static CDTracciato Carica(IEntityIDMgd id)
    {
      CADDatoArrayMgd x = CDDatiCad.XData(id, CDDatiCad.APP_PD, (int)coreClass.CD_CLS_TRACCIATO);
      List<Point3DMgd> v = x == null ? null : CDDatiCad.Vertici(id);
      // Positions 1 to 3 of the xdata are read below, so at least four items and two vertices are
      // required.
      if (v == null || v.Count < 2 || x.GetCount() < 4)
        return null;
      return new CDTracciato { Id = id, nome = x[1].GetStringa(), nomeInterno = x[2].GetStringa(), pkIni = x[3].GetDouble(), vertici = v, prog = CDDatiCad.Progressive(v) };
    }

    public static CDTracciato CercaPerNomeInterno(string nomeInterno)
    {
      // Each tagged entity in the drawing is loaded in turn, and the first one with a matching
      // internal name is returned.
      foreach (IEntityIDMgd id in CDDatiCad.Cerca(CDDatiCad.APP_PD, (int)coreClass.CD_CLS_TRACCIATO))
      {
        CDTracciato t = Carica(id);
        if (t != null && t.nomeInterno == nomeInterno)
          return t;
      }
      return null;
    }

    public int getDato(DatoMgd dato)
    {
      switch (dato.tipo)
      {
        case 22400: dato.stringa = nome; return 1;
        case 22403: dato.stringa = nomeInterno; return 1;
        case 22153: dato.reale = pkIni; return 1;
        // Example: pkIni 100 and a polyline length of 250 give an end chainage of 350.
        case 22154: dato.reale = pkIni + prog[prog.Count - 1]; return 1;
      }
      return 0;
    }

    public int getDatiSuPunto(Point3DMgd pt, ref double pk)
    {
      CDDatiCad.Proietta(vertici, prog, pt, out double s);
      pk = pkIni + s;
      // The result is always 1, whatever distance the projection yields.
      return 1;
    }

    // punto e direzione (radianti dall'asse x) alla progressiva; 0 se fuori dal tracciato
    public int PuntoAProg(double pk, out Point3DMgd pt, out double azimut)
    {
      double s = pk - pkIni;
      int i = 1;
      // The search stops at the last segment, so a chainage before the start or after the end is
      // placed on the first or last segment extended; the return value then reports 0. Example:
      // vertices (0,0), (30,0), (30,40) give prog 0, 30, 70. With pkIni 1000 and pk 1050, s is 50,
      // i becomes 2, t is 0.5, pt is (30,20) and the azimuth is π/2.
      while (i < vertici.Count - 1 && s > prog[i])
        i++;
      Point3DMgd a = vertici[i - 1], b = vertici[i];
      double l = prog[i] - prog[i - 1];
      // A zero-length segment gives t = 0 instead of a division by zero.
      double t = l == 0 ? 0 : (s - prog[i - 1]) / l;
      pt = new Point3DMgd(a.x + t * (b.x - a.x), a.y + t * (b.y - a.y), 0);
      azimut = Math.Atan2(b.y - a.y, b.x - a.x);
      return s < -1e-9 || s > prog[prog.Count - 1] + 1e-9 ? 0 : 1;
    }

    // la progressiva dove il segmento p1-p2 taglia il tracciato (il primo taglio dall'inizio)
    public int Interseca(Point3DMgd p1, Point3DMgd p2, out double pk)
    {
      pk = 0;
      for (int i = 1; i < vertici.Count; i++)
      {
        Point3DMgd a = vertici[i - 1], b = vertici[i];
        double den = (b.x - a.x) * (p2.y - p1.y) - (b.y - a.y) * (p2.x - p1.x);
        // Exactly parallel segments are skipped. t is the parameter on the alignment segment and u
        // the parameter on p1-p2.
        if (den == 0)
          continue;
        double t = ((p1.x - a.x) * (p2.y - p1.y) - (p1.y - a.y) * (p2.x - p1.x)) / den;
        double u = ((p1.x - a.x) * (b.y - a.y) - (p1.y - a.y) * (b.x - a.x)) / den;
        if (t >= 0 && t <= 1 && u >= 0 && u <= 1)
        {
          pk = pkIni + prog[i - 1] + t * (prog[i] - prog[i - 1]);
          return 1;
        }
      }
      return 0;
    }

    // modo 1: una sezione nuova prende il posto della sezione del tracciato con lo stesso nome
    public int DisegnaSezioniPlanimetriche(ISezioniMgd sezioni, int modo)
    {
      int n = 0;
      foreach (IGroupMember m in sezioni.getSezioniGroup())
      {
        CDSezione s = (CDSezione)m.getContenuto();
        // Only undrawn sections are matched, by name and by this alignment's internal name. The
        // loop does not stop, so when several entities match, the last one found is stored in
        // s.Id.
        if (modo == 1 && s.Id == null)
          foreach (IEntityIDMgd id in CDDatiCad.Cerca(CDDatiCad.APP_PD, (int)coreClass.CD_CLS_SEZ))
          {
            CADDatoArrayMgd x = CDDatiCad.XData(id, CDDatiCad.APP_PD, (int)coreClass.CD_CLS_SEZ);
            if (x.GetCount() > 2 && x[1].GetStringa() == s.Nome && x[2].GetStringa() == nomeInterno)
              s.Id = id;
          }
        n += DisegnaSezionePlanimetrica(s);
      }
      return n;
    }

    // la sezione perpendicolare al tracciato alla sua progressiva, da LargSx a sinistra a LargDx
    // a destra; 0 se la progressiva è fuori dal tracciato
    public int DisegnaSezionePlanimetrica(ISezioneMgd sezione)
    {
      CDSezione s = (CDSezione)sezione;
      if (PuntoAProg(s.Prog, out Point3DMgd p, out double a) == 0)
        return 0;
      // With direction (cos a, sin a), the left normal is (-sin a, cos a). Example: heading east
      // (a = 0), sx lies LargSx north of the axis and dx lies LargDx south.
      Point3DMgd sx = new Point3DMgd(p.x - Math.Sin(a) * s.LargSx, p.y + Math.Cos(a) * s.LargSx, 0);
      Point3DMgd dx = new Point3DMgd(p.x + Math.Sin(a) * s.LargDx, p.y - Math.Cos(a) * s.LargDx, 0);
      // The order of the xdata (class, name, internal name, chainage, left width, right width) is
      // the same order caricaSezioniPlanimetriche reads back at positions 1 to 5.
      CADDatoArrayMgd x = new CADDatoArrayMgd();
      x.Add(1070, (int)coreClass.CD_CLS_SEZ);
      x.Add(1000, s.Nome);
      x.Add(1000, nomeInterno);
      x.Add(1040, s.Prog);
      x.Add(1040, s.LargSx);
      x.Add(1040, s.LargDx);
      // s.Id goes by ref, so an entity found earlier is passed to Disegna and the id Disegna
      // leaves is kept on the section.
      return CDDatiCad.Disegna(ref s.Id, (int)CdGraphTypesMgd.CD_POLYLINE, s.Layer, sx, dx, CDDatiCad.APP_PD, x);
    }

    public IEntityIDMgd getEntityID()
    {
      return Id;
    }

    // il cartiglio che nei suoi dati (il quarto) porta il nome interno del tracciato
    public GestOggetto.IGestioneOggettoMgd getCartiglioProfilo()
    {
      foreach (IEntityIDMgd id in CDDatiCad.Cerca(CDDatiCad.APP_RR, (int)coreClass.CD_CLS_CARTIGLIO_PROFILO))
      {
        CADDatoArrayMgd x = CDDatiCad.XData(id, CDDatiCad.APP_RR, (int)coreClass.CD_CLS_CARTIGLIO_PROFILO);
        if (x.GetCount() > 3 && x[3].GetStringa() == nomeInterno)
          return new GestOggetto.CDCartiglioProfilo(id);
      }
      return null;
    }

    // (CD_LOFT2 di 002) le sezioni planimetriche del disegno che appartengono a questo tracciato
    public int caricaSezioniPlanimetriche(ISezioniMgd sezioni)
    {
      int n = 0;
      foreach (IEntityIDMgd id in CDDatiCad.Cerca(CDDatiCad.APP_PD, (int)coreClass.CD_CLS_SEZ))
      {
        CADDatoArrayMgd x = CDDatiCad.XData(id, CDDatiCad.APP_PD, (int)coreClass.CD_CLS_SEZ);
        // Fewer than six xdata items, or another alignment's internal name, skip the entity.
        if (x.GetCount() < 6 || x[2].GetStringa() != nomeInterno)
          continue;
        CDSezione s = (CDSezione)sezioni.NuovaSezione();
        s.Id = id;
        s.Nome = x[1].GetStringa();
        s.Prog = x[3].GetDouble();
        s.LargSx = x[4].GetDouble();
        s.LargDx = x[5].GetDouble();
        s.Layer = CDDatiCad.Layer(id);
        // Setting Asse lets CDSezione.GetMatrix3DSezTr locate the section's point on this
        // alignment.
        s.Asse = this;
        n++;
      }
      return n;
    }

    public int getDatiAProg(double pk, Point3DMgd pt, ref double azimut, Point3DMgd ptInc, ref double pendenza)
    {
      int r = PuntoAProg(pk, out Point3DMgd p, out azimut);
      // pt is filled in place, so the caller must pass an existing object.
      pt.x = p.x;
      pt.y = p.y;
      pendenza = 0;
      return r;
    }

    internal static CDTracciato Vuoto()
    {
      // The vertex and chainage lists stay null until caricaDaId succeeds.
      return new CDTracciato();
    }

    public int caricaDaId(IEntityIDMgd id)
    {
      // Loading into a separate object first leaves this one unchanged when the entity is not an
      // alignment.
      CDTracciato t = Carica(id);
      if (t == null)
        return 0;
      Id = t.Id;
      nome = t.nome;
      nomeInterno = t.nomeInterno;
      pkIni = t.pkIni;
      vertici = t.vertici;
      prog = t.prog;
      return 1;
    }
  }
}
