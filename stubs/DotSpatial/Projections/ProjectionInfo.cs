// Stand-in for DotSpatial.Projections.ProjectionInfo: the coordinate system of a layer, as read from
// a .prj file or from the keys of a GeoTIFF; enough to tell latitude/longitude and to write it back.
using System.IO;

namespace DotSpatial.Projections
{
    public class ProjectionInfo
    {
        internal string Wkt;                // ESRI WKT of a .prj, or null
        internal ushort[] GeoKeys;          // GeoTIFF key directory, with its parameters
        internal double[] GeoDoubles;
        internal string GeoAscii;
        private bool? latLon;

        public bool IsLatLon
        {
            get
            {
                if (latLon.HasValue) return latLon.Value;
                if (Wkt != null) return Wkt.TrimStart().StartsWith("GEOGCS");
                for (int i = 4; GeoKeys != null && i + 3 < GeoKeys.Length; i += 4)
                    if (GeoKeys[i] == 1024) return GeoKeys[i + 3] == 2;    // GTModelTypeGeoKey: 2 geographic
                return false;
            }
            set { latLon = value; }
        }

        internal const string Wgs84 = "GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137.0,298.257223563]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]]";

        /// <summary>The WKT to write into a .prj: the one read, else WGS84 for geographic keys.</summary>
        internal string ToEsriString() { return Wkt ?? (IsLatLon ? Wgs84 : null); }

        internal static ProjectionInfo FromPrjBeside(string file)
        {
            string prj = Path.ChangeExtension(file, ".prj");
            return new ProjectionInfo { Wkt = File.Exists(prj) ? File.ReadAllText(prj) : null };
        }
    }
}
