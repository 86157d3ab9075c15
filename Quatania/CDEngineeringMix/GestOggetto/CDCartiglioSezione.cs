using System.Collections.Generic;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDFoundationMix;
using Quatania.CDFoundationMix.Group;
using Quatania.CDGeometryMix;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix.GestOggetto
{
  /// <summary>
  /// A section label: a block reference (CD-SE*) with xdata CD-CIVIL_DESIGN-CD-SE (class, section
  /// name, alignment internal name, then the handles (1005) of the section's polylines). Its
  /// insertion point is the origin of the section drawing: the axis at elevation 0.
  /// </summary>
  public class CDCartiglioSezione : CDObject, IGestioneOggettoMgd
  {
    private string nome = "";
    private string nomeTracciato = "";
    private Point3DMgd origine = new Point3DMgd();
    private readonly List<IEntityIDMgd> polilinee = new List<IEntityIDMgd>();

    public CDCartiglioSezione()
    {
      classe = (int)coreClass.CD_CLS_CARTIGLIO_SEZIONE;
    }

    // 1 se l'entità è un cartiglio sezione
    public int caricaDaId(IEntityIDMgd id)
    {
      CADDatoArrayMgd x = CDDatiCad.XData(id, CDDatiCad.APP_SE, classe);
      if (x == null || x.GetCount() < 3 || id.GetGraphicalType() != 10032)
        return 0;
      nome = x[1].GetStringa();
      nomeTracciato = x[2].GetStringa();
      polilinee.Clear();
      for (int i = 3; i < x.GetCount(); i++)
        if (x[i].GetEntityID() != null)
          polilinee.Add(x[i].GetEntityID());
      List<Point3DMgd> p = CDDatiCad.Vertici(id);
      origine = p.Count > 0 ? p[0] : new Point3DMgd();
      return 1;
    }

    public object getTracciatoAssociato()
    {
      return CDTracciato.CercaPerNomeInterno(nomeTracciato);
    }

    public string getNome()
    {
      return nome;
    }

    // le polilinee della sezione ancora nel disegno (IPolilinea)
    public IGroup GetGruppoICPolilinee()
    {
      CDGroup g = new CDGroup();
      foreach (IEntityIDMgd id in polilinee)
        if (id.IsValid())
          g.Aggiungi(new CDPolilinea(id));
      return g;
    }

    public Point3DMgd getOrigine()
    {
      return new Point3DMgd(origine.x, origine.y, origine.z);
    }

    // un cartiglio sezione non è un cartiglio profilo
    public int getDato(DatoMgd dato) { return 0; }
    public int caricaSezioneProfilo(ISezioniMgd sezioni, IEntityIDMgd id, double x, double y) { return 0; }
    public int DisegnaSezioniProfilo(ISezioniMgd sezioni) { return 0; }
  }
}
