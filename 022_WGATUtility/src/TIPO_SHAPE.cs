/*
 * Shapefile kinds for ShapeIO.Tipo; only PointZ shapes are defined.
 */
namespace GdtShapeIO
{
  public enum TIPO_SHAPE { POINTZ_SHAPE }
}
