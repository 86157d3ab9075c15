using System;
using Quatania.CADInterfaceMgd;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;

namespace Quatania.CDGeometryMix
{
  /// <summary>A polyline of the drawing seen as a CD object: length, points along it, intersections.</summary>
  public interface IPolilinea : ICDObjectMgd
  {
    // dato del membro (ICDObjectMgd.CdMemberIds): POLY_LENGTH in reale
    int getDato(int membro, DatoMgd dato);
    // punto alla progressiva, nel punto dato; alfa torna l'angolo (double, radianti) del tratto
    int XYdaProgsuPoli(double progressiva, Point3DMgd punto, ref ValueType alfa);
    // intersezioni del segmento p1-p2 con la polilinea, ordinate da p1 (codice 10)
    int InterSegPolilinea(CADDatoArrayMgd intersezioni, Point3DMgd p1, Point3DMgd p2);
  }
}
