using System;
using Quatania.CDFoundationMix;

namespace Quatania.CDGeometryMix
{
  public class CDGeometryFactory : ICDFactory, IDisposable
  {
    public unsafe CDGeometryFactory()
    {
    }
    
    private void ReleaseResources()
    {
    }
    
    public override ICDObjectMgd AllocaICDObject(int type)
    {
      // The instance override delegates to the static allocator, so instance and static callers
      // share one allocation path.
      return allocaICDObject(type);
    }
    
    public unsafe static ICDObject* getICDObjectUnwrapped(ICDObjectMgd cdObjMgd)
    {
      // A null wrapper yields a null pointer. Any ICDObjectMgd that is not a CDObjectMgd fails the
      // cast with an InvalidCastException.
      return cdObjMgd == null ? null : (ICDObject*)((CDObjectMgd)cdObjMgd).getPtr();
    }
    
    public unsafe static ICDObjectMgd allocaICDObject(int type)
    {
      return getICDObjectWrapper(AllocazioneNativa.allocaICDObject(type));
    }
    protected virtual void Dispose(bool disposing)
    {
      // Resources are released only on the explicit Dispose path, not when disposing is false.
      if (disposing)
      {
        ReleaseResources();
      }
    }
    public sealed override void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
