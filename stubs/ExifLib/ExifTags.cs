// Stand-in for ExifLib's tag list: the GPS tags the drone survey part (015) reads (values and their
// N/S, E/W references), by their ids in the EXIF GPS directory.
namespace ExifLib
{
  public enum ExifTags
  {
    GPSLatitudeRef = 0x0001,
    GPSLatitude = 0x0002,
    GPSLongitudeRef = 0x0003,
    GPSLongitude = 0x0004,
    GPSAltitude = 0x0006,
  }
}
