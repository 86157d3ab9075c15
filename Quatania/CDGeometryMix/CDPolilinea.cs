using System.Collections;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix;
using Quatania.CDFoundationMix;
using Quatania.CDFoundationMix.Group;
using Quatania.GenericDatoMgd;

namespace Quatania.CDGeometryMix
{
  /// <summary>
  /// A polyline of the drawing as a CD object: its layer and a copy of its vertices (members
  /// holding a Point3DMgd), which Disegna draws as a new 3D polyline.
  /// </summary>
  public class CDPolilinea : CDObject, IPolilinea
  {
    private readonly IEntityIDMgd id;
    private readonly string layer;
    private readonly CDGroup vertici = new CDGroup();

    public CDPolilinea(IEntityIDMgd _id)
    {
      classe = (int)ICDObjectMgd.CdInterfaceTypes.POLILINEA;
      id = _id;
      layer = CDDatiCad.Layer(id);
      foreach (Point3DMgd p in CDDatiCad.Vertici(id))
        vertici.Aggiungi(p);
    }

    public override bool isValido() { return id.IsValid(); }

    // LeftHandRef: il layer
    public int getDato(int membro, DatoMgd dato)
    {
      if (membro != (int)ITracciati2DMember.LeftHandRef)
        return 0;
      dato.stringa = layer;
      return 1;
    }

    public int GetEntityId(ref IEntityIDMgd _id)
    {
      _id = id;
      return 1;
    }

    public IEnumerable getVertexGroup()
    {
      return vertici;
    }

    // parametri: 8 layer (altrimenti quello della polilinea); chiusa (70) come l'originale
    public int Disegna(out IPolylineIDMgd pl, CADDatoArrayMgd parametri)
    {
      pl = null;
      CADDatoArrayMgd dati = new CADDatoArrayMgd();
      string lay = layer;
      foreach (var d in parametri)
        if (d.Tipo == 8)
          lay = d.GetStringa();
      dati.Add(8, lay);
      CADDatoArrayMgd chiusa = new CADDatoArrayMgd(70);
      if (id.GetDato(chiusa) == 1)
        dati.Add(70, chiusa[0].GetIntero());
      foreach (IGroupMember m in vertici)
      {
        Point3DMgd p = (Point3DMgd)m.getContenuto();
        dati.Add(10, new Point3DMgd(p.x, p.y, p.z));
      }
      if (CADFactory.GetEntityUtils().DrawEntity(out IEntityIDMgd e, 10023, dati, null) != 1)
        return 0;
      pl = e as IPolylineIDMgd;
      return 1;
    }
  }
}
