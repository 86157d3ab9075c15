/*
 * Hands out a new, empty roundabout through its interface only.
 */
namespace Quatania.Rotatorie3D
{
  public static class Rotatorie3DFactory
  {
    public static IRotatoria3D allocaRotatoria()
    {
      return new Rotatoria3D();
    }
  }
}
