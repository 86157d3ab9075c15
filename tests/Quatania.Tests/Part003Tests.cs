/*
 * Tests the managed wrappers of unmanaged geometry objects. A polyline has type 3 and its copy has
 * its own pointer, while the sections type and null allocate nothing.
 */
using Quatania.CDFoundationMix;
using Quatania.CDGeometryMix;
using Xunit;

namespace Quatania.Tests
{
  public class Part003Tests
  {
    [Fact]
    public unsafe void PolilineaAllocataConIlSuoOggettoNonGestito()
    {
      var f = new CDGeometryFactory();
      ICDObjectMgd pol = f.AllocaICDObject((int)ICDObjectMgd.CdInterfaceTypes.POLILINEA);
      ICDObject* p = CDGeometryFactory.getICDObjectUnwrapped(pol);
      Assert.Equal(3, p->tipo);
      Assert.Equal(1, pol.isA(3));
      var copia = (ICDObjectMgd)pol.getCopia();
      Assert.False(copia.isPtrEqual(pol));
      // Each wrapper is freed with liberaPtr before the factory is disposed.
      pol.liberaPtr();
      Assert.False(pol.isValido());
      Assert.True(copia.isValido());
      copia.liberaPtr();
      f.Dispose();
    }

    [Fact]
    public unsafe void TipiNonGeometriciENullNonAllocano()
    {
      Assert.Null(CDGeometryFactory.allocaICDObject((int)ICDObjectMgd.CdInterfaceTypes.CD_IINTF_SEZIONI));
      Assert.True(CDGeometryFactory.getICDObjectUnwrapped(null) == null);
    }
  }
}
