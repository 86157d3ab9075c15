using System.Collections.Generic;
using System.IO;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using Quatania.CADInterfaceMgd;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;

namespace GdtShapeIO
{
  /// <summary>
  /// Writes the entities of EntIDarray (points and block insertions) as a point shapefile:
  /// PointZ shapes with the field HANDLE, plus the field Z with the elevation when Point2D is set.
  /// </summary>
  public class ShapeIO
  {
    private IDizionarioMgd diz;
    public TIPO_SHAPE Tipo { get; set; }
    public string Shp_filename { get; set; }
    public bool Point2D { get; set; }
    public CADDatoArrayMgd EntIDarray { get; } = new CADDatoArrayMgd();

    public ShapeIO(IDizionarioMgd _diz)
    {
      diz = _diz;
    }

    /// <summary>1 = file scritto, 0 = nessun punto o errore di scrittura.</summary>
    public int ExportSHP()
    {
      List<IFeature> elementi = new List<IFeature>();
      foreach (CADDatoArrayMgd.CADDato d in EntIDarray)
      {
        IEntityIDMgd id = d.GetEntityID();
        CADDatoArrayMgd p = new CADDatoArrayMgd(10);
        if (id == null || id.GetDato(p) == 0 || p[0].GetPunto() == null)
          continue;
        Point3DMgd pt = p[0].GetPunto();
        string handle = "";
        id.GetAsciiHandle(ref handle);
        AttributesTable attr = new AttributesTable { { "HANDLE", handle } };
        if (Point2D)
          attr.Add("Z", pt.z);
        elementi.Add(new Feature(new Point(new CoordinateZ(pt.x, pt.y, pt.z)), attr));
      }
      if (elementi.Count == 0)
      {
        Quatania.CADFactoryMgd.CADFactory.GetGeneralUtils().Prompt(diz.TrMsg("\nNessun punto da esportare.\n"));
        return 0;
      }
      try
      {
        Directory.CreateDirectory(Path.GetDirectoryName(Shp_filename.Replace('\\', Path.DirectorySeparatorChar)));
        Shapefile.WriteAllFeatures(elementi, Shp_filename);
      }
      catch (System.Exception ex)
      {
        Quatania.CADFactoryMgd.CADFactory.GetGeneralUtils().Prompt(diz.TrMsg("\nErrore nella scrittura dello shapefile: ") + ex.Message + "\n");
        return 0;
      }
      return 1;
    }
  }
}
