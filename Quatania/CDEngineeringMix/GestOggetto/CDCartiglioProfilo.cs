/*
 * Reads a profile frame from its entity, taking the bounding box of its vertices plus the starting
 * chainage and scale from its xdata. It then converts between chainage and drawing x, using x =
 * xMin + (chainage − pkIni) × scala. caricaSezioneProfilo turns a frame section line, or a picked
 * point, into a new section of an ISezioniMgd. DisegnaSezioniProfilo draws the sections that fall
 * inside the frame as vertical lines tagged with the frame's handle. An object whose entity fails
 * any check stays not valid, and then every method reports 0, false or nothing.
 */
using System;
using System.Collections.Generic;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDFoundationMix;
using Quatania.CDFoundationMix.Group;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix.GestOggetto
{
  /// <summary>
  /// A profile frame: a CD_CARTIGLIO entity whose points span the frame, with xdata
  /// CD-CIVIL_DESIGN-CD-RR (class, chainage at the left edge, drawing units per metre of
  /// chainage). Its sections are vertical CD_CARTIGLIO lines across it.
  /// </summary>
  public class CDCartiglioProfilo : CDObject, IGestioneOggettoMgd
  {
    private IEntityIDMgd id;
    private bool valido;
    /// <summary>
    /// scala starts at 1 and is replaced only once the frame has passed every check.
    /// </summary>
    private double xMin, yMin, xMax, yMax, pkIni, scala = 1;

    public CDCartiglioProfilo(IEntityIDMgd _id)
    {
      classe = (int)coreClass.CD_CLS_CARTIGLIO_PROFILO;
      id = _id;
      CADDatoArrayMgd x = CDDatiCad.XData(id, CDDatiCad.APP_RR, classe);
      List<Point3DMgd> v = x == null ? null : CDDatiCad.Vertici(id);
      // Leaves the frame not valid if the xdata is missing, it has fewer than two vertices, its
      // scale is not positive (the scale is later a divisor), or its graphical type is wrong.
      if (v == null || v.Count < 2 || x.GetCount() < 3 || x[2].GetDouble() <= 0 || id.GetGraphicalType() != (int)CdGraphTypesMgd.CD_CARTIGLIO)
        return;
      xMin = yMin = double.MaxValue;
      xMax = yMax = double.MinValue;
      foreach (Point3DMgd p in v)
      {
        xMin = Math.Min(xMin, p.x); xMax = Math.Max(xMax, p.x);
        yMin = Math.Min(yMin, p.y); yMax = Math.Max(yMax, p.y);
      }
      pkIni = x[1].GetDouble();
      scala = x[2].GetDouble();
      valido = true;
    }

    public override bool isValido() { return valido; }

    public int getDato(DatoMgd dato)
    {
      if (!valido)
        return 0;
      if (dato.tipo == 22153)
        dato.reale = pkIni;
      else if (dato.tipo == 22154)
        dato.reale = pkIni + (xMax - xMin) / scala;
      else
        return 0;
      return 1;
    }

    private string Handle(IEntityIDMgd e)
    {
      string h = "";
      e.GetAsciiHandle(ref h);
      return h;
    }

    public int caricaSezioneProfilo(ISezioniMgd sezioni, IEntityIDMgd idSezione, double x, double y)
    {
      if (!valido)
        return 0;
      CDSezione s;
      if (idSezione != null)
      {
        // classe, nome, progressiva, handle del cartiglio
        CADDatoArrayMgd xd = CDDatiCad.XData(idSezione, CDDatiCad.APP_RR, (int)coreClass.CD_CLS_SEZ1);
        // The section's fourth xdata item must hold this frame's handle, compared ignoring case,
        // so lines belonging to other frames are rejected.
        if (xd == null || xd.GetCount() < 4 || xd[3].GetEntityID() == null || !string.Equals(Handle(xd[3].GetEntityID()), Handle(id), StringComparison.OrdinalIgnoreCase))
          return 0;
        s = (CDSezione)sezioni.NuovaSezione();
        s.Id = idSezione;
        s.Nome = xd[1].GetStringa();
        s.Prog = xd[2].GetDouble();
        s.Layer = CDDatiCad.Layer(idSezione);
        return 1;
      }
      // A picked point must lie inside the frame.
      if (x < xMin || x > xMax || y < yMin || y > yMax)
        return 0;
      s = (CDSezione)sezioni.NuovaSezione();
      // For example, x 300 with the values above gives 1000 + 200/2 = 1100. A section made from a
      // point gets only its chainage.
      s.Prog = pkIni + (x - xMin) / scala;
      return 1;
    }

    // le sezioni entro il cartiglio; il numero di quelle disegnate
    public int DisegnaSezioniProfilo(ISezioniMgd sezioni)
    {
      int n = 0;
      foreach (IGroupMember m in sezioni.getSezioniGroup())
      {
        CDSezione s = (CDSezione)m.getContenuto();
        // This is the inverse of caricaSezioneProfilo: chainage 1100 gives 100 + 100×2 = 300. The
        // 1e-9 margin keeps sections that lie exactly on an edge.
        double x = xMin + (s.Prog - pkIni) * scala;
        if (!valido || x < xMin - 1e-9 || x > xMax + 1e-9)
          continue;
        CADDatoArrayMgd xd = new CADDatoArrayMgd();
        xd.Add(1070, (int)coreClass.CD_CLS_SEZ1);
        xd.Add(1000, s.Nome);
        xd.Add(1040, s.Prog);
        xd.Add(1005, id);
        // The xdata order (class, name, chainage, frame handle) is the one caricaSezioneProfilo
        // reads back. Disegna updates the line if s.Id is valid and otherwise draws a new one into
        // s.Id. n adds Disegna's result, which is 0 when drawing fails.
        n += CDDatiCad.Disegna(ref s.Id, (int)CdGraphTypesMgd.CD_CARTIGLIO, s.Layer, new Point3DMgd(x, yMin, 0), new Point3DMgd(x, yMax, 0), CDDatiCad.APP_RR, xd);
      }
      return n;
    }

    public bool Contiene(Point3DMgd p)
    {
      return valido && p.x >= xMin && p.x <= xMax && p.y >= yMin && p.y <= yMax;
    }
  
    // un cartiglio profilo non è un cartiglio sezione
    public int caricaDaId(IEntityIDMgd _id) { return 0; }
    public object getTracciatoAssociato() { return null; }
    public string getNome() { return ""; }
    public IGroup GetGruppoICPolilinee() { return new CDGroup(); }
    /// <summary>
    /// The origin is the frame's bottom-left corner.
    /// </summary>
    public Point3DMgd getOrigine() { return new Point3DMgd(xMin, yMin, 0); }
  }
}
