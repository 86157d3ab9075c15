using System.Collections.Generic;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix
{
  // lettura e scrittura degli oggetti CD nel disegno: xdata di un'applicazione, vertici, ricerca
  internal static class CDDatiCad
  {
    public const string APP_PD = "CD-CIVIL_DESIGN-CD-PD";
    public const string APP_RR = "CD-CIVIL_DESIGN-CD-RR";

    // i dati dell'applicazione (senza il 1001), null se l'entità non ne ha o la classe non è quella
    public static CADDatoArrayMgd XData(IEntityIDMgd id, string app, int classe)
    {
      CADDatoArrayMgd x = new CADDatoArrayMgd();
      if (id == null || id.GetXData(app, x) != 1 || x.GetCount() < 2 || x[1].GetIntero() != classe)
        return null;
      CADDatoArrayMgd dati = new CADDatoArrayMgd();
      for (int i = 1; i < x.GetCount(); i++)
        dati.Add(CadEntityID.Copia(x[i]));
      return dati;
    }

    public static int ScriviXData(IEntityIDMgd id, string app, CADDatoArrayMgd dati)
    {
      CADDatoArrayMgd x = new CADDatoArrayMgd();
      x.Add(1001, app);
      foreach (var d in dati)
        x.Add(CadEntityID.Copia(d));
      return id.SetXData(x);
    }

    // le entità del disegno con l'applicazione e la classe date
    public static List<IEntityIDMgd> Cerca(string app, int classe)
    {
      CADDatoArrayMgd trovate = new CADDatoArrayMgd();
      CADDatoArrayMgd filtro = new CADDatoArrayMgd();
      filtro.Add(1001, app);
      CADFactory.GetEntityUtils().SSGetEntity(trovate, "_X", null, null, filtro);
      List<IEntityIDMgd> ids = new List<IEntityIDMgd>();
      foreach (var d in trovate)
        if (XData(d.GetEntityID(), app, classe) != null)
          ids.Add(d.GetEntityID());
      return ids;
    }

    public static List<Point3DMgd> Vertici(IEntityIDMgd id)
    {
      List<Point3DMgd> punti = new List<Point3DMgd>();
      CADDatoArrayMgd v = new CADDatoArrayMgd(10);
      if (id is IPolylineIDMgd pl && pl.GetVertexes(v) == 1)
        foreach (var d in v[0].GetArray())
          punti.Add(d.GetPunto());
      return punti;
    }

    public static string Layer(IEntityIDMgd id)
    {
      string layer = "";
      id.GetLayer(ref layer);
      return layer;
    }

    // disegna l'entità, o la aggiorna se id è un'entità valida; id resta quella disegnata
    public static int Disegna(ref IEntityIDMgd id, int tipo, string layer, Point3DMgd p1, Point3DMgd p2, string app, CADDatoArrayMgd xdati)
    {
      CADDatoArrayMgd punti = new CADDatoArrayMgd();
      punti.Add(10, p1);
      punti.Add(10, p2);
      if (id != null && id.IsValid())
      {
        ((IPolylineIDMgd)id).SetVertexes(new CADDatoArrayMgd { { 10, punti } });
        id.SetLayer(layer);
      }
      else
      {
        CADDatoArrayMgd dati = new CADDatoArrayMgd();
        dati.Add(8, layer);
        foreach (var p in punti)
          dati.Add(10, p.GetPunto());
        if (CADFactory.GetEntityUtils().DrawEntity(out id, tipo, dati, null) != 1)
          return 0;
      }
      return ScriviXData(id, app, xdati);
    }

    // i cartigli delle sezioni (CD_LOFT2 di 002)
    public const string APP_SE = "CD-CIVIL_DESIGN-CD-SE";

    // distanza in pianta
    public static double Distanza(Point3DMgd a, Point3DMgd b)
    {
      return System.Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y));
    }

    // progressiva di ogni vertice dall'inizio, in pianta
    public static List<double> Progressive(List<Point3DMgd> v)
    {
      List<double> prog = new List<double> { 0 };
      for (int i = 1; i < v.Count; i++)
        prog.Add(prog[i - 1] + Distanza(v[i - 1], v[i]));
      return prog;
    }

    // il punto dei segmenti più vicino a pt: la sua progressiva in s; restituisce la distanza
    public static double Proietta(List<Point3DMgd> v, List<double> prog, Point3DMgd pt, out double s)
    {
      double minimo = double.MaxValue;
      s = 0;
      for (int i = 1; i < v.Count; i++)
      {
        Point3DMgd a = v[i - 1], b = v[i];
        double l = prog[i] - prog[i - 1];
        double t = l == 0 ? 0 : System.Math.Max(0, System.Math.Min(1, ((pt.x - a.x) * (b.x - a.x) + (pt.y - a.y) * (b.y - a.y)) / (l * l)));
        double d = Distanza(pt, new Point3DMgd(a.x + t * (b.x - a.x), a.y + t * (b.y - a.y), 0));
        if (d < minimo)
        {
          minimo = d;
          s = prog[i - 1] + t * l;
        }
      }
      return minimo;
    }
  }
}
