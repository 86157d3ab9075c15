// Stand-in for DotSpatial.Topology (DotSpatial 1.x): the coordinate and geometry types 005 builds,
// handed on to NetTopologySuite geometries.
using System.Collections.Generic;
using System.Linq;
using Nts = NetTopologySuite.Geometries;

namespace DotSpatial.Topology
{
    public class Coordinate
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public Coordinate(double x, double y) { X = x; Y = y; }
        internal Nts.Coordinate ToNts() { return new Nts.Coordinate(X, Y); }
    }

    public class CoordinateList : List<Coordinate> { }

    public interface IBasicGeometry
    {
        Nts.Geometry ToGeometry();
    }

    public class LineString : IBasicGeometry
    {
        private readonly List<Coordinate> pts;
        public LineString(IEnumerable<Coordinate> points) { pts = points.ToList(); }
        public Nts.Geometry ToGeometry() { return new Nts.LineString(pts.Select(p => p.ToNts()).ToArray()); }
    }

    /// <summary>A polygon from its outer ring; an open ring is closed.</summary>
    public class Polygon : IBasicGeometry
    {
        private readonly List<Coordinate> pts;
        public Polygon(IEnumerable<Coordinate> shell) { pts = shell.ToList(); }
        public Nts.Geometry ToGeometry()
        {
            List<Nts.Coordinate> ring = pts.Select(p => p.ToNts()).ToList();
            if (!ring[0].Equals2D(ring[ring.Count - 1])) ring.Add(ring[0].Copy());
            return new Nts.Polygon(new Nts.LinearRing(ring.ToArray()));
        }
    }
}
