// Stand-in for the GeoTIFF driver behind DotSpatial's Raster.Open/Save: reads and writes one-band
// GeoTIFF files (first sample of each pixel) with BitMiracle.LibTiff.NET, georeferenced by pixel
// scale and tie point, model transformation or a .tfw world file; NoData from the GDAL tag.
using System;
using System.Globalization;
using System.IO;
using BitMiracle.LibTiff.Classic;
using DotSpatial.Projections;

namespace DotSpatial.Data
{
    internal static class GeoTiff
    {
        private static Tiff.TiffExtendProc parentExtender;

        /// <summary>The GeoTIFF and GDAL tags, made known to LibTiff for every file it opens.</summary>
        static GeoTiff() { parentExtender = Tiff.SetTagExtender(AddGeoTags); }

        private static void AddGeoTags(Tiff t)
        {
            TiffFieldInfo[] info =
            {
                new TiffFieldInfo(TiffTag.GEOTIFF_MODELPIXELSCALETAG, -1, -1, TiffType.DOUBLE, FieldBit.Custom, true, true, "ModelPixelScale"),
                new TiffFieldInfo(TiffTag.GEOTIFF_MODELTIEPOINTTAG, -1, -1, TiffType.DOUBLE, FieldBit.Custom, true, true, "ModelTiepoint"),
                new TiffFieldInfo(TiffTag.GEOTIFF_MODELTRANSFORMATIONTAG, -1, -1, TiffType.DOUBLE, FieldBit.Custom, true, true, "ModelTransformation"),
                new TiffFieldInfo(TiffTag.GEOTIFF_GEOKEYDIRECTORYTAG, -1, -1, TiffType.SHORT, FieldBit.Custom, true, true, "GeoKeyDirectory"),
                new TiffFieldInfo(TiffTag.GEOTIFF_GEODOUBLEPARAMSTAG, -1, -1, TiffType.DOUBLE, FieldBit.Custom, true, true, "GeoDoubleParams"),
                new TiffFieldInfo(TiffTag.GEOTIFF_GEOASCIIPARAMSTAG, -1, -1, TiffType.ASCII, FieldBit.Custom, true, false, "GeoASCIIParams"),
                new TiffFieldInfo(TiffTag.GDAL_NODATA, -1, -1, TiffType.ASCII, FieldBit.Custom, true, false, "GDALNoData"),
            };
            t.MergeFieldInfo(info, info.Length);
            if (parentExtender != null) parentExtender(t);
        }

        private static double[] Doubles(Tiff t, TiffTag tag)
        {
            FieldValue[] f = t.GetField(tag);
            return f == null ? null : f[f.Length - 1].ToDoubleArray();
        }

        internal static Raster Read(string fileName)
        {
            using (Tiff t = Tiff.Open(fileName, "r"))
            {
                if (t == null) throw new IOException("Cannot open " + fileName);
                int w = t.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
                int h = t.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
                int bits = t.GetFieldDefaulted(TiffTag.BITSPERSAMPLE)[0].ToInt();
                int spp = t.GetFieldDefaulted(TiffTag.SAMPLESPERPIXEL)[0].ToInt();
                SampleFormat fmt = (SampleFormat)t.GetFieldDefaulted(TiffTag.SAMPLEFORMAT)[0].ToInt();
                Type type = fmt == SampleFormat.IEEEFP ? (bits == 64 ? typeof(double) : typeof(float))
                    : bits == 8 ? (fmt == SampleFormat.INT ? typeof(sbyte) : typeof(byte))
                    : bits == 16 ? (fmt == SampleFormat.INT ? typeof(short) : typeof(ushort))
                    : (fmt == SampleFormat.INT ? typeof(int) : typeof(uint));
                Raster r = new Raster(h, w, type);
                int size = bits / 8, step = size * (t.GetFieldDefaulted(TiffTag.PLANARCONFIG)[0].ToInt() == 2 ? 1 : spp);
                double[] d = r.Data;
                if (t.IsTiled())
                {
                    int tw = t.GetField(TiffTag.TILEWIDTH)[0].ToInt(), th = t.GetField(TiffTag.TILELENGTH)[0].ToInt();
                    byte[] buf = new byte[t.TileSize()];
                    for (int y = 0; y < h; y += th)
                        for (int x = 0; x < w; x += tw)
                        {
                            t.ReadTile(buf, 0, x, y, 0, 0);
                            for (int i = 0; i < th && y + i < h; i++)
                                for (int j = 0; j < tw && x + j < w; j++)
                                    d[(long)(y + i) * w + x + j] = Cell(buf, (i * tw + j) * step, type);
                        }
                }
                else
                {
                    byte[] buf = new byte[t.ScanlineSize()];
                    for (int i = 0; i < h; i++)
                    {
                        t.ReadScanline(buf, i);
                        for (int j = 0; j < w; j++) d[(long)i * w + j] = Cell(buf, j * step, type);
                    }
                }
                double[] scale = Doubles(t, TiffTag.GEOTIFF_MODELPIXELSCALETAG), tie = Doubles(t, TiffTag.GEOTIFF_MODELTIEPOINTTAG), m = Doubles(t, TiffTag.GEOTIFF_MODELTRANSFORMATIONTAG);
                string tfw = Path.ChangeExtension(fileName, ".tfw");
                // The tie point and scale are taken as the corner of the top-left cell whatever
                // the raster type geokey says; GDAL shifts a PixelIsPoint raster by half a cell.
                if (scale != null && tie != null)
                    r.Bounds = new RasterBounds(h, w, new[] { tie[3] - tie[0] * scale[0], scale[0], 0, tie[4] + tie[1] * scale[1], 0, -scale[1] });
                else if (m != null)
                    r.Bounds = new RasterBounds(h, w, new[] { m[3], m[0], m[1], m[7], m[4], m[5] });
                else if (File.Exists(tfw))
                {
                    double[] a = Array.ConvertAll(File.ReadAllLines(tfw), s => double.Parse(s, CultureInfo.InvariantCulture));
                    r.Bounds = new RasterBounds(h, w, new[] { a[4] - a[0] / 2 - a[2] / 2, a[0], a[2], a[5] - a[1] / 2 - a[3] / 2, a[1], a[3] });
                }
                FieldValue[] nd = t.GetField(TiffTag.GDAL_NODATA);
                if (nd != null) r.NoDataValue = double.Parse(nd[nd.Length - 1].ToString().Trim('\0', ' '), CultureInfo.InvariantCulture);
                FieldValue[] keys = t.GetField(TiffTag.GEOTIFF_GEOKEYDIRECTORYTAG);
                ProjectionInfo p = ProjectionInfo.FromPrjBeside(fileName);
                if (keys != null)
                {
                    // The geokeys and their parameters are carried as raw values and written back
                    // unchanged; unlike GDAL, nothing here reads a coordinate system from them.
                    p.GeoKeys = Array.ConvertAll(keys[keys.Length - 1].ToShortArray(), s => (ushort)s);
                    p.GeoDoubles = Doubles(t, TiffTag.GEOTIFF_GEODOUBLEPARAMSTAG);
                    FieldValue[] a = t.GetField(TiffTag.GEOTIFF_GEOASCIIPARAMSTAG);
                    p.GeoAscii = a == null ? null : a[a.Length - 1].ToString();
                }
                r.Projection = p;
                return r;
            }
        }

        private static double Cell(byte[] b, int o, Type type)
        {
            if (type == typeof(byte)) return b[o];
            if (type == typeof(sbyte)) return (sbyte)b[o];
            if (type == typeof(short)) return BitConverter.ToInt16(b, o);
            if (type == typeof(ushort)) return BitConverter.ToUInt16(b, o);
            if (type == typeof(int)) return BitConverter.ToInt32(b, o);
            if (type == typeof(uint)) return BitConverter.ToUInt32(b, o);
            if (type == typeof(float)) return BitConverter.ToSingle(b, o);
            return BitConverter.ToDouble(b, o);
        }

        private static byte[] Bytes(double v, Type type)
        {
            if (type == typeof(byte)) return new[] { (byte)v };
            if (type == typeof(sbyte)) return new[] { (byte)(sbyte)v };
            if (type == typeof(short)) return BitConverter.GetBytes((short)v);
            if (type == typeof(ushort)) return BitConverter.GetBytes((ushort)v);
            if (type == typeof(int)) return BitConverter.GetBytes((int)v);
            if (type == typeof(uint)) return BitConverter.GetBytes((uint)v);
            if (type == typeof(float)) return BitConverter.GetBytes((float)v);
            return BitConverter.GetBytes(v);
        }

        internal static void Write(Raster r, string fileName)
        {
            using (Tiff t = Tiff.Open(fileName, "w"))
            {
                if (t == null) throw new IOException("Cannot write " + fileName);
                Type type = r.DataType;
                int size = r.ByteSize;
                t.SetField(TiffTag.IMAGEWIDTH, r.NumColumns);
                t.SetField(TiffTag.IMAGELENGTH, r.NumRows);
                t.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                t.SetField(TiffTag.BITSPERSAMPLE, size * 8);
                t.SetField(TiffTag.SAMPLEFORMAT, type == typeof(float) || type == typeof(double) ? SampleFormat.IEEEFP
                    : type == typeof(sbyte) || type == typeof(short) || type == typeof(int) ? SampleFormat.INT : SampleFormat.UINT);
                t.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
                t.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                t.SetField(TiffTag.ROWSPERSTRIP, 1);
                double[] c = r.Bounds.AffineCoefficients;
                if (c[2] == 0 && c[4] == 0)
                {
                    t.SetField(TiffTag.GEOTIFF_MODELPIXELSCALETAG, 3, new[] { c[1], -c[5], 0.0 });
                    t.SetField(TiffTag.GEOTIFF_MODELTIEPOINTTAG, 6, new[] { 0, 0, 0, c[0], c[3], 0.0 });
                }
                else
                    t.SetField(TiffTag.GEOTIFF_MODELTRANSFORMATIONTAG, 16, new[] { c[1], c[2], 0, c[0], c[4], c[5], 0, c[3], 0, 0, 0, 0, 0, 0, 0, 1.0 });
                // The NoData tag is written on every file, whatever the value; GDAL writes it only
                // when a NoData value has been set.
                t.SetField(TiffTag.GDAL_NODATA, r.NoDataValue.ToString(CultureInfo.InvariantCulture));
                ProjectionInfo p = r.Projection;
                if (p != null && p.GeoKeys != null)
                {
                    t.SetField(TiffTag.GEOTIFF_GEOKEYDIRECTORYTAG, p.GeoKeys.Length, Array.ConvertAll(p.GeoKeys, k => (short)k));
                    if (p.GeoDoubles != null) t.SetField(TiffTag.GEOTIFF_GEODOUBLEPARAMSTAG, p.GeoDoubles.Length, p.GeoDoubles);
                    if (p.GeoAscii != null) t.SetField(TiffTag.GEOTIFF_GEOASCIIPARAMSTAG, p.GeoAscii);
                }
                byte[] line = new byte[r.NumColumns * size];
                for (int i = 0; i < r.NumRows; i++)
                {
                    for (int j = 0; j < r.NumColumns; j++) Buffer.BlockCopy(Bytes(r.Data[(long)i * r.NumColumns + j], type), 0, line, j * size, size);
                    t.WriteScanline(line, i);
                }
            }
            // A .prj with the projection's WKT is written beside the GeoTIFF; GDAL keeps the
            // coordinate system in the geokeys and writes no .prj for a GeoTIFF.
            if (r.Projection != null && r.Projection.Wkt != null) File.WriteAllText(Path.ChangeExtension(fileName, ".prj"), r.Projection.Wkt);
        }
    }
}
