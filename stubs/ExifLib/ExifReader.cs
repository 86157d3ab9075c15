// Stand-in for ExifLib's ExifReader, handing on to MetadataExtractor: the tags of the EXIF GPS
// directory of a JPEG. Rationals come as double, lists of rationals (degrees, minutes, seconds) as
// double[]; a rational asked as int[] gives its numerator and denominator.
using System;
using System.Linq;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;

namespace ExifLib
{
  public class ExifReader : IDisposable
  {
    private readonly GpsDirectory gps;

    public ExifReader(string fileName)
    {
      gps = ImageMetadataReader.ReadMetadata(fileName).OfType<GpsDirectory>().FirstOrDefault();
    }

    public bool GetTagValue<T>(ExifTags tag, out T result)
    {
      result = default(T);
      object v = gps?.GetObject((int)tag);
      if (v is Rational r)
        v = typeof(T) == typeof(int[]) ? (object)new[] { (int)r.Numerator, (int)r.Denominator } : r.ToDouble();
      else if (v is Rational[] ra)
        v = ra.Select(x => x.ToDouble()).ToArray();
      if (!(v is T))
        return false;
      result = (T)v;
      return true;
    }

    public void Dispose()
    {
    }
  }
}
