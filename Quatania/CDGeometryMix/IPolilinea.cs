using System.Collections;
using Quatania.CADInterfaceMgd;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;

namespace Quatania.CDGeometryMix
{
  /// <summary>A CD polyline: its data, its vertices (IGroupMember) and its drawing.</summary>
  public interface IPolilinea : ICDObjectMgd
  {
    int getDato(int membro, DatoMgd dato);
    int GetEntityId(ref IEntityIDMgd id);
    IEnumerable getVertexGroup();
    int Disegna(out IPolylineIDMgd id, CADDatoArrayMgd parametri);
  }
}
