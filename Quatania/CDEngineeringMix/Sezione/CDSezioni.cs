/*
 * Holds cross sections of one class in a group and builds them from drawing entities. Inizializza
 * sets the class and empties the group, so it comes before the other calls.
 * CercaAsseECaricaSezione reads an existing section from its xdata or turns a polyline into one,
 * adds it to the group and returns its alignment. NuovaSezione and SingolaSezione add empty
 * sections of the current class.
 */
using System;
using System.Collections.Generic;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDFoundationMix;
using Quatania.CDFoundationMix.Group;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix.Sezione
{
  public class CDSezioni : CDObject, ISezioniMgd
  {
    private readonly CDGroup gruppo = new CDGroup();

    public void Inizializza(int _classe)
    {
      classe = _classe;
      gruppo.Svuota();
    }

    // le sezioni di profilo stanno sui cartigli (CD-RR), le altre in pianta (CD-PD)
    private bool DiProfilo
    {
      get { return classe == (int)coreClass.CD_CLS_SEZ_PROF || classe == (int)coreClass.CD_CLS_SEZ_PROF1; }
    }

    public void GetDatiNomeSezione(DatiNomiSez dn, int modo)
    {
      dn.Numero = 1;
      // Numbering starts at 1. In mode 1 it follows the count of sections already in the drawing,
      // so 4 found gives 5.
      if (modo == 1)
        dn.Numero += DiProfilo ? CDDatiCad.Cerca(CDDatiCad.APP_RR, (int)coreClass.CD_CLS_SEZ1).Count
                               : CDDatiCad.Cerca(CDDatiCad.APP_PD, (int)coreClass.CD_CLS_SEZ).Count;
    }

    public ICDObjectMgd CercaAsseECaricaSezione(IEntityIDMgd id, int modo)
    {
      CDSezione sezione = new CDSezione(classe) { Id = id, Layer = CDDatiCad.Layer(id) };
      if (modo == 0)
      {
        // classe, nome, nome interno del tracciato, progressiva, larghezze sinistra e destra
        CADDatoArrayMgd x = CDDatiCad.XData(id, CDDatiCad.APP_PD, (int)coreClass.CD_CLS_SEZ);
        // Missing or short xdata, or an alignment that cannot be found, returns null and leaves
        // the group as it was.
        if (x == null || x.GetCount() < 6)
          return null;
        CDTracciato tracciato = CDTracciato.CercaPerNomeInterno(x[2].GetStringa());
        if (tracciato == null)
          return null;
        sezione.Nome = x[1].GetStringa();
        sezione.Prog = x[3].GetDouble();
        sezione.LargSx = x[4].GetDouble();
        sezione.LargDx = x[5].GetDouble();
        gruppo.Aggiungi(sezione);
        return tracciato;
      }
      // una polilinea: la sezione sta dove la linea tra il primo e l'ultimo vertice taglia un
      // tracciato, larga fino ai suoi estremi
      List<Point3DMgd> v = CDDatiCad.Vertici(id);
      if (v.Count < 2)
        return null;
      foreach (IEntityIDMgd idTracciato in CDDatiCad.Cerca(CDDatiCad.APP_PD, (int)coreClass.CD_CLS_TRACCIATO))
      {
        CDTracciato tracciato = CDTracciato.Carica(idTracciato);
        // The first alignment that the chord crosses is taken, and any later ones are not tried.
        if (tracciato == null || tracciato.Interseca(v[0], v[v.Count - 1], out double pk) == 0)
          continue;
        tracciato.PuntoAProg(pk, out Point3DMgd p, out double azimut);
        foreach (Point3DMgd estremo in new[] { v[0], v[v.Count - 1] })
        {
          // Each end's distance from the crossing point becomes a width. With azimuth 0, an end 3
          // above the point gives a positive cross product and LargSx 3. If both ends fall on the
          // same side, the later one's distance is kept.
          double d = Math.Sqrt((estremo.x - p.x) * (estremo.x - p.x) + (estremo.y - p.y) * (estremo.y - p.y));
          // a sinistra del tracciato se il prodotto vettoriale con la sua direzione è positivo
          if (Math.Cos(azimut) * (estremo.y - p.y) - Math.Sin(azimut) * (estremo.x - p.x) > 0)
            sezione.LargSx = d;
          else
            sezione.LargDx = d;
        }
        sezione.Prog = pk;
        gruppo.Aggiungi(sezione);
        return tracciato;
      }
      return null;
    }

    public void SingolaSezione()
    {
      // Emptying the group first leaves exactly one new, empty section.
      gruppo.Svuota();
      NuovaSezione();
    }

    public IGroup getSezioniGroup()
    {
      return gruppo;
    }

    public ISezioneMgd NuovaSezione()
    {
      CDSezione sezione = new CDSezione(classe);
      gruppo.Aggiungi(sezione);
      return sezione;
    }
  }
}
