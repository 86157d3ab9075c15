// Stand-in for ExifLib's tag list: the GPS tags the drone survey part (015) reads, by their ids in
// the EXIF GPS directory.
namespace ExifLib
{
  public enum ExifTags
  {
    GPSLatitude = 0x0002,
    GPSLongitude = 0x0004,
    GPSAltitude = 0x0006,
  }
}
