using System.Runtime.InteropServices;
using Quatania.CDFoundationMix;

namespace Quatania.CDGeometryMix
{
  /// <summary>Allocation of the geometry objects in unmanaged memory: polylines; null for the
  /// types that are not geometry.</summary>
  internal static class AllocazioneNativa
  {
    public static unsafe ICDObject* allocaICDObject(int type)
    {
      if (type != (int)ICDObjectMgd.CdInterfaceTypes.POLILINEA)
        return null;
      ICDObject* p = (ICDObject*)Marshal.AllocHGlobal(sizeof(ICDObject));
      p->tipo = type;
      return p;
    }
  }
}
