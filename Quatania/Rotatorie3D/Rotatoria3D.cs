/*
 * Keeps one roundabout's cigli, found in the drawing by name, and turns them into 3D polylines
 * whose xdata also store each ciglio's settings and point groups. disegna takes the name from a
 * picked entity and calls aggiorna. aggiorna rebuilds the list from the 2D polylines, reuses cigli
 * already read so their edits stay, and loads saved points from a 3D polyline only for new ones.
 * ricalcola sorts an edited group and refreshes verification heights. disegna3D writes the 3D
 * polylines back, and esporta draws plan and profile polylines with a frame. Layer, colour and
 * vertical scale are shared by all cigli.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix;
using Quatania.CDFoundationMix;
using Quatania.CDFoundationMix.Group;
using Quatania.GenericDatoMgd;

namespace Quatania.Rotatorie3D
{
  /// <summary>
  /// A 3D roundabout. In the drawing its 2D edge lines ("cigli") are polylines with xdata
  /// CD-CIVIL_DESIGN-CD-RO [5040, roundabout name, ciglio code (1000 inner, 2000 outer side),
  /// description, base height]; the first ciglio of a side is its ring. Each ciglio is drawn as a
  /// 3D polyline with xdata [5041, name, 2D polyline, mode, reference side, parallel plane, height
  /// difference, then for each of the four point groups the count and (prog, value) pairs], from
  /// which a new reading takes back the edits.
  /// </summary>
  public class Rotatoria3D : IRotatoria3D
  {
    public const string APP_RO = "CD-CIVIL_DESIGN-CD-RO";
    public const int CLS_CIGLIO = 5040;
    public const int CLS_CIGLIO_3D = 5041;

    /// <summary>
    /// Empty until disegna sets it; aggiorna keeps only the 2D polylines whose xdata item 1 equals
    /// it.
    /// </summary>
    private string nome = "";
    internal readonly List<Ciglio3D> cigli = new List<Ciglio3D>();
    private string layer3D = "CD-ROTATORIA-3D";
    /// <summary>
    /// 256 is the DXF colour code for "by layer"; setDato accepts 0 to 256.
    /// </summary>
    private int colore3D = 256;
    private string layerEsporta = "CD-ROTATORIA-PROFILI";
    private double scalaVerticale = 10;

    private static string Handle(IEntityIDMgd id)
    {
      // A null id gives an empty handle, so the lookups below compare strings without a null
      // check.
      string h = "";
      if (id != null)
        id.GetAsciiHandle(ref h);
      return h;
    }

    internal Ciglio3D Anello(int codice)
    {
      // Zero means no ring. Otherwise the first ciglio with that code in list order is returned,
      // which follows the order in which aggiorna found the polylines.
      return codice == 0 ? null : cigli.FirstOrDefault(c => c.codice == codice);
    }

    // -1 se l'entità non è della rotatoria o la rotatoria non ha cigli
    public int disegna(IEntityIDMgd id)
    {
      // Accepts either a 2D ciglio or its 3D polyline, because both layouts carry the roundabout
      // name at item 1.
      CADDatoArrayMgd x = CDDatiCad.XData(id, APP_RO, CLS_CIGLIO) ?? CDDatiCad.XData(id, APP_RO, CLS_CIGLIO_3D);
      if (x == null || x.GetCount() < 2)
        return -1;
      nome = x[1].GetStringa();
      // Emptying the list makes aggiorna treat every ciglio as new, so their points are reloaded
      // from the saved 3D xdata.
      cigli.Clear();
      return aggiorna() > 0 ? 1 : -1;
    }

    // rilegge dal disegno la pianta dei cigli; i punti di quelli già letti restano
    public int aggiorna()
    {
      List<Ciglio3D> letti = new List<Ciglio3D>();
      List<IEntityIDMgd> ids3D = CDDatiCad.Cerca(APP_RO, CLS_CIGLIO_3D);
      foreach (IEntityIDMgd id in CDDatiCad.Cerca(APP_RO, CLS_CIGLIO))
      {
        CADDatoArrayMgd x = CDDatiCad.XData(id, APP_RO, CLS_CIGLIO);
        List<Point3DMgd> v = CDDatiCad.Vertici(id);
        // Needs the five items of the 2D layout, this roundabout's name and at least one segment.
        if (x.GetCount() < 5 || x[1].GetStringa() != nome || v.Count < 2)
          continue;
        CADDatoArrayMgd chiusa = new CADDatoArrayMgd(70);
        // Bit 1 of DXF group 70 marks a closed polyline. If it is closed and its last vertex is
        // not on the first, the first vertex is appended so the closing segment is part of the
        // geometry and length.
        if (id.GetDato(chiusa) > 0 && (chiusa[0].GetIntero() & 1) == 1 && (v[0].x != v[v.Count - 1].x || v[0].y != v[v.Count - 1].y))
          v.Add(v[0]);
        // Same 2D entity means same object, so its point groups and settings survive the re-read.
        Ciglio3D c = cigli.FirstOrDefault(k => Handle(k.id2D) == Handle(id));
        if (c == null)
        {
          c = new Ciglio3D(this) { id2D = id };
          // The matching 3D polyline is the one whose xdata item 2 holds this 2D entity's handle.
          c.id3D = ids3D.FirstOrDefault(i => Handle(CDDatiCad.XData(i, APP_RO, CLS_CIGLIO_3D)[2].GetEntityID()) == Handle(id));
        }
        c.codice = x[2].GetIntero();
        c.descrizione = x[3].GetStringa();
        c.quotaBase = x[4].GetDouble();
        c.Geometria(v);
        // Only cigli not yet in memory load saved data, so unsaved edits of known cigli are not
        // overwritten.
        if (!cigli.Contains(c) && c.id3D != null)
          Leggi3D(c);
        letti.Add(c);
      }
      // The list becomes exactly the polylines found now; a ciglio whose entity is gone or renamed
      // drops out.
      cigli.Clear();
      cigli.AddRange(letti);
      // With a null ciglio no group is sorted; only the verification heights of all cigli are
      // refreshed.
      ricalcola(null, 0, 0, null, null);
      return cigli.Count;
    }

    private void Leggi3D(Ciglio3D c)
    {
      CADDatoArrayMgd x = CDDatiCad.XData(c.id3D, APP_RO, CLS_CIGLIO_3D);
      string layer = "";
      // Layer and colour of a 3D polyline replace the roundabout-wide settings; with several
      // cigli, the last one read decides.
      if (c.id3D.GetLayer(ref layer) == 1)
        layer3D = layer;
      CADDatoArrayMgd colore = new CADDatoArrayMgd(62);
      if (c.id3D.GetDato(colore) == 1)
        colore3D = colore[0].GetIntero();
      // Without the seven header items the ciglio keeps its defaults and gets no points.
      if (x.GetCount() < 7)
        return;
      c.setTipoCalcolo(x[3].GetIntero());
      c.profRif = x[4].GetIntero();
      c.usaPianoParallelo = x[5].GetIntero();
      c.diffQuotaPiani = x[6].GetDouble();
      int i = 7;
      // From item 7 on, each group is a count followed by pairs. For example, 2, 0, 100.5, 15,
      // 101.2, 0, 0, 0 gives group 1 the points (0, 100.5) and (15, 101.2) and leaves groups 2 to
      // 4 empty. Both loops stop where the array ends.
      for (int t = 1; t <= 4 && i < x.GetCount(); t++)
      {
        int n = x[i++].GetIntero();
        for (int k = 0; k < n && i + 1 < x.GetCount(); k++, i += 2)
          c.gruppi[t].Aggiungi(x[i].GetDouble(), x[i + 1].GetDouble());
      }
    }

    public int disegna3D(ICiglio3D ciglio)
    {
      int n = 0;
      // con un ciglio, anche quelli che possono dipendere da lui (pendenza, piano parallelo)
      foreach (Ciglio3D c in cigli.Where(k => ciglio == null || k == ciglio || k.tipoCalcolo == DatiConst.TIPO_CALCOLO_PENDENZA
                                             || (k.tipoCalcolo == DatiConst.TIPO_CALCOLO_PIANO && k.usaPianoParallelo == 1)))
      {
        CADDatoArrayMgd punti = new CADDatoArrayMgd();
        // One vertex per progressive of the ciglio's mode: x and y from the plan at that
        // progressive, z from Quota.
        foreach (double s in c.Progressive(c.tipoCalcolo))
        {
          Point3DMgd p = c.Punto(s);
          punti.Add(10, new Point3DMgd(p.x, p.y, c.Quota(s)));
        }
        // A valid existing polyline is edited in place and keeps its handle; otherwise a new one
        // is drawn and its id is stored in the ciglio.
        if (c.id3D != null && c.id3D.IsValid())
        {
          ((IPolylineIDMgd)c.id3D).SetVertexes(new CADDatoArrayMgd { { 10, punti } });
          c.id3D.SetLayer(layer3D);
        }
        else
          Disegna(out c.id3D, 10023, layer3D, punti);
        c.id3D.SetColor(colore3D);
        // Must match the order Leggi3D reads: seven header items, then for groups 1 to 4 a count
        // and (prog, value) pairs.
        CADDatoArrayMgd x = new CADDatoArrayMgd();
        x.Add(1070, CLS_CIGLIO_3D);
        x.Add(1000, nome);
        x.Add(1005, c.id2D);
        x.Add(1070, c.tipoCalcolo);
        x.Add(1070, c.profRif);
        x.Add(1070, c.usaPianoParallelo);
        x.Add(1040, c.diffQuotaPiani);
        for (int t = 1; t <= 4; t++)
        {
          x.Add(1070, c.gruppi[t].punti.Count);
          foreach (PuntoCiglio p in c.gruppi[t].punti)
          {
            x.Add(1040, p.prog);
            x.Add(1040, p.valore);
          }
        }
        // Written on every redraw, so the saved points always follow the groups in memory.
        CDDatiCad.ScriviXData(c.id3D, APP_RO, x);
        n++;
      }
      return n;
    }

    private static int Disegna(out IEntityIDMgd id, int tipo, string layer, CADDatoArrayMgd punti)
    {
      // Group 8 carries the layer and each group-10 item a vertex. The result of DrawEntity is
      // returned as it is.
      CADDatoArrayMgd dati = new CADDatoArrayMgd();
      dati.Add(8, layer);
      foreach (var p in punti)
        dati.Add(10, p.GetPunto());
      return CADFactory.GetEntityUtils().DrawEntity(out id, tipo, dati, null);
    }

    public void liberaPtr()
    {
    }

    public IGroup getCigli()
    {
      // A new group each call, in list order.
      CDGroup g = new CDGroup();
      foreach (Ciglio3D c in cigli)
        g.Aggiungi(c);
      return g;
    }

    public string getNome()
    {
      return nome;
    }

    // per ogni ciglio, dal punto dato verso il basso: il tracciato sulla sua pianta e il cartiglio
    // di profilo (progressiva 1:1, quote per la scala verticale) con il profilo delle quote
    public int esporta(Point3DMgd pt)
    {
      double y = pt.y;
      int n = 0;
      foreach (Ciglio3D c in cigli)
      {
        // n is 1-based and makes each alignment code unique within this roundabout, as in
        // ROT-name-1.
        n++;
        CADDatoArrayMgd pianta = new CADDatoArrayMgd();
        foreach (Point3DMgd v in c.vertici)
          pianta.Add(10, v);
        Disegna(out IEntityIDMgd asse, 10022, layerEsporta, pianta);
        CADDatoArrayMgd x = new CADDatoArrayMgd();
        x.Add(1070, (int)coreClass.CD_CLS_TRACCIATO);
        x.Add(1000, nome + " - " + c.descrizione);
        x.Add(1000, "ROT-" + nome + "-" + n);
        x.Add(1040, 0.0);
        CDDatiCad.ScriviXData(asse, CDDatiCad.APP_PD, x);

        List<double> progs = c.Progressive(c.tipoCalcolo);
        List<double> quote = progs.Select(s => c.Quota(s)).ToList();
        // Frame height is the height range times the vertical scale plus a margin of 2 above and
        // below. For example, heights from 100 to 101.5 with scale 10 give 15 + 4 = 19.
        double qMin = quote.Min(), margine = 2, altezza = (quote.Max() - qMin) * scalaVerticale + 2 * margine;
        y -= altezza;
        CADDatoArrayMgd profilo = new CADDatoArrayMgd();
        for (int i = 0; i < progs.Count; i++)
          profilo.Add(10, new Point3DMgd(pt.x + progs[i], y + margine + (quote[i] - qMin) * scalaVerticale, 0));
        Disegna(out IEntityIDMgd idProfilo, 10022, layerEsporta, profilo);
        CADDatoArrayMgd cornice = new CADDatoArrayMgd();
        cornice.Add(10, new Point3DMgd(pt.x, y, 0));
        cornice.Add(10, new Point3DMgd(pt.x + c.getLunghezza(), y + altezza, 0));
        Disegna(out IEntityIDMgd cartiglio, (int)CdGraphTypesMgd.CD_CARTIGLIO, layerEsporta, cornice);
        x = new CADDatoArrayMgd();
        x.Add(1070, (int)coreClass.CD_CLS_CARTIGLIO_PROFILO);
        x.Add(1040, 0.0);
        x.Add(1040, 1.0);
        CDDatiCad.ScriviXData(cartiglio, CDDatiCad.APP_RR, x);
        // Leaves a gap of 10 units before the next ciglio's frame.
        y -= margine * 5;
      }
      return n;
    }

    // riordina per progressiva i punti toccati, ricalcola le quote di verifica di tutti i cigli
    public int ricalcola(ICiglio3D ciglio, int operazione, int tipoGruppo, IGroupMember membro, DatoMgd dato)
    {
      Ciglio3D c = ciglio as Ciglio3D;
      // The group type encodes the mode, for example 5053 - 5050 = 3 for the slope group; any
      // other value sorts nothing.
      int modo = tipoGruppo - DatiConst.GRUPPO_PUNTI;
      if (c != null && modo >= 1 && modo <= 4)
        c.gruppi[modo].Ordina();
      foreach (Ciglio3D k in cigli)
        k.RicalcolaVerifica();
      return 1;
    }

    public int getDato(int tipo_dato, DatoMgd dato)
    {
      switch (tipo_dato)
      {
        case DatiConst.LAYER_3D: dato.stringa = layer3D; break;
        case DatiConst.COLORE_3D: dato.intero = colore3D; break;
        case DatiConst.LAYER_ESPORTA: dato.stringa = layerEsporta; break;
        case DatiConst.SCALA_VERTICALE: dato.reale = scalaVerticale; break;
        default: return 0;
      }
      return DatiConst.DATIFOUNDCOMPILED;
    }

    public int setDato(DatoMgd dato)
    {
      switch (dato.tipo)
      {
        // Each guard rejects the value: an empty layer, a colour outside 0 to 256 or a scale not
        // above zero returns 0 and keeps the old setting.
        case DatiConst.LAYER_3D when dato.stringa != "": layer3D = dato.stringa; break;
        case DatiConst.COLORE_3D when dato.intero >= 0 && dato.intero <= 256: colore3D = dato.intero; break;
        case DatiConst.LAYER_ESPORTA when dato.stringa != "": layerEsporta = dato.stringa; break;
        case DatiConst.SCALA_VERTICALE when dato.reale > 0: scalaVerticale = dato.reale; break;
        default: return 0;
      }
      return 1;
    }
  }
}
