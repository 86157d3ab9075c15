// Stand-in for DotSpatial.Tools.RasterToPolygon and DotSpatial.Modeling.Forms.ToolProgress
// (DotSpatial 1.x): the cells of equal value joined into polygons (NetTopologySuite union), each
// with its "Value"; NoData cells left out.
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DotSpatial.Data;
using NetTopologySuite.Operation.Union;
using Nts = NetTopologySuite.Geometries;

namespace DotSpatial.Tools
{
    public class RasterToPolygon
    {
        public void Initialize() { }

        /// <summary>
        /// The progress handler is never called here, so no progress is reported and the run cannot
        /// be cancelled. DotSpatial's RasterToPolygon reports its progress through this handler.
        /// </summary>
        public bool Execute(IRaster input, IFeatureSet output, ICancelProgressHandler cancelProgressHandler)
        {
            Nts.GeometryFactory gf = new Nts.GeometryFactory();
            SortedDictionary<double, List<Nts.Geometry>> cells = new SortedDictionary<double, List<Nts.Geometry>>();
            for (int r = 0; r < input.NumRows; r++)
                for (int c = 0; c < input.NumColumns;)
                {
                    double v = input.Value[r, c];
                    int end = c + 1;
                    while (end < input.NumColumns && input.Value[r, end] == v) end++;
                    if (v != input.NoDataValue && !double.IsNaN(v))
                    {
                        if (!cells.ContainsKey(v)) cells[v] = new List<Nts.Geometry>();
                        Nts.Coordinate[] ring = new Nts.Coordinate[5];
                        double[][] corners = { new double[] { c, r }, new double[] { end, r }, new double[] { end, r + 1 }, new double[] { c, r + 1 }, new double[] { c, r } };
                        for (int k = 0; k < 5; k++)
                        {
                            Topology.Coordinate p = input.Bounds.At(corners[k][0], corners[k][1]);
                            ring[k] = new Nts.Coordinate(p.X, p.Y);
                        }
                        cells[v].Add(gf.CreatePolygon(ring));
                    }
                    c = end;
                }
            FeatureSet fs = (FeatureSet)output;
            if (!fs.DataTable.Columns.Contains("Value")) fs.DataTable.Columns.Add("Value", typeof(double));
            fs.Projection = input.Projection;
            foreach (KeyValuePair<double, List<Nts.Geometry>> kv in cells)
            {
                Nts.Geometry u = UnaryUnionOp.Union(kv.Value);
                for (int i = 0; i < u.NumGeometries; i++) fs.AddFeature(u.GetGeometryN(i)).DataRow["Value"] = kv.Key;
            }
            if (!string.IsNullOrEmpty(output.Filename)) output.Save();
            return true;
        }
    }
}

namespace DotSpatial.Modeling.Forms
{
    public class ToolProgress : Form, ICancelProgressHandler
    {
        /// <summary>
        /// The stub ignores numTools and only sets the form's caption.
        /// </summary>
        public ToolProgress(int numTools) { Text = "Tool progress"; }
    }
}
