using System;
using System.Collections;
using Quatania.CADInterfaceMgd;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;

namespace Quatania.CDGeometryMix
{
  public interface IPolilinea : ICDObjectMgd
  {
    // dato del membro: POLY_LENGTH (ICDObjectMgd.CdMemberIds) la lunghezza in reale,
    // LeftHandRef (ITracciati2DMember) il layer in stringa
    int getDato(int membro, DatoMgd dato);
    int GetEntityId(ref IEntityIDMgd id);
    IEnumerable getVertexGroup();
    int Disegna(out IPolylineIDMgd id, CADDatoArrayMgd parametri);
    // punto e direzione (radianti) alla progressiva lungo la polilinea: 1 se vi cade, 0 se oltre
    int XYdaProgsuPoli(double progressiva, Point3DMgd punto, ref ValueType alfa);
    // le intersezioni (codice 10) del segmento p1-p2 con la polilinea, ordinate da p1: il loro numero
    int InterSegPolilinea(CADDatoArrayMgd intersezioni, Point3DMgd p1, Point3DMgd p2);
  }
}
