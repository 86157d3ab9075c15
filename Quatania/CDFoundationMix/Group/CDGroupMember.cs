/*
 * Wraps one object of a group and reads or writes, through getDato and setDato, the point of
 * members whose content is a Point3DMgd; any other content or member id gives 0.
 */
namespace Quatania.CDFoundationMix.Group
{
  public class CDGroupMember : IGroupMember
  {
    private readonly object contenuto;

    public CDGroupMember(object _contenuto)
    {
      contenuto = _contenuto;
    }

    public object getContenuto() { return contenuto; }
  
    // (CD_LOFT2 di 002) il punto dei membri che sono vertici (IGeometry2DVertexMember.ePoint)
    public int getDato(int membro, Quatania.GenericDatoMgd.DatoMgd dato)
    {
      if (!(contenuto is Quatania.GenericDatoMgd.Point3DMgd p) || membro != (int)Quatania.CDGeometryMix.IGeometry2DVertexMember.ePoint)
        return 0;
      // A new point is built from the stored coordinates instead of handing out the stored one.
      dato.punto = new Quatania.GenericDatoMgd.Point3DMgd(p.x, p.y, p.z);
      return 1;
    }

    public int setDato(Quatania.GenericDatoMgd.DatoMgd dato)
    {
      // setDato checks dato.tipo against ePoint, since it takes no member argument.
      if (!(contenuto is Quatania.GenericDatoMgd.Point3DMgd p) || dato.tipo != (int)Quatania.CDGeometryMix.IGeometry2DVertexMember.ePoint)
        return 0;
      p.x = dato.punto.x;
      p.y = dato.punto.y;
      p.z = dato.punto.z;
      return 1;
    }
  }
}
