/*
 * A mutable 3D point behind an interface of x, y and z properties; the empty constructor leaves
 * all three at zero.
 */
namespace Quatania.GenericDatoMgd
{
  public interface IPoint3DMgd
  {
    double x { get; set; }
    double y { get; set; }
    double z { get; set; }
  }

  public class Point3DMgd : IPoint3DMgd
  {
    public double x { get; set; }
    public double y { get; set; }
    public double z { get; set; }

    public Point3DMgd()
    {
    }

    public Point3DMgd(double _x, double _y, double _z)
    {
      x = _x;
      y = _y;
      z = _z;
    }
  }
}
