/*
 * Wraps an ICDObject held in unmanaged HGlobal memory. liberaPtr frees it and clears the pointer,
 * so a second call does nothing, and isValido, isA and getCopia then report no object.
 */
using System;
using System.Runtime.InteropServices;

namespace Quatania.CDFoundationMix
{
  /// <summary>The managed wrapper of a CD object in unmanaged memory (ICDObject*).</summary>
  public unsafe class CDObjectMgd : ICDObjectMgd
  {
    private ICDObject* ptr;

    public CDObjectMgd(ICDObject* p)
    {
      ptr = p;
    }

    public void* getPtr() { return ptr; }

    public void liberaPtr()
    {
      if (ptr != null)
        Marshal.FreeHGlobal((IntPtr)ptr);
      ptr = null;
    }

    // una copia con il suo oggetto
    public object getCopia()
    {
      if (ptr == null)
        return null;
      // The copy gets its own block, which its own liberaPtr must free. isPtrEqual tells the copy
      // apart from its source.
      ICDObject* c = (ICDObject*)Marshal.AllocHGlobal(sizeof(ICDObject));
      *c = *ptr;
      return new CDObjectMgd(c);
    }

    public bool isValido() { return ptr != null; }
    public int isA(int tipo) { return ptr != null && ptr->tipo == tipo ? 1 : 0; }
    public bool isPtrEqual(ICDObjectMgd altro) { return altro is CDObjectMgd o && o.ptr == ptr; }
  }
}
