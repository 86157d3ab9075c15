// Stand-in for the WhiteboxTools runner (WhiteboxTools is an outside program that can't be had
// here). Run asks its options on the CAD command line and does the plainest real computation on
// its input: TINGRIDDING grids the points of InputTinGridding into the DEM (ESRI ASCII grid Dem);
// BACWAT fills the DEM, takes D8 flow directions and accumulation, the streams above the threshold
// and the basins (or sub-basins) they drain, written as StreamShp and WatershedShp; STRAHLER adds
// the Strahler orders: StrahlerStreamsShp (fields ORDER, LENGTH) and StrahlerBasinsShp (VALUE =
// order, AREA).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;

namespace WBTManager
{
  public static class WBT
  {
    public static WbtFiles Wm { get; } = new WbtFiles();
    public static bool ImportStreams { get; private set; }
    public static bool ImportBasins { get; private set; }
    public static bool ImportSubbasins { get; private set; }

    public static void Run(WBT_CALC calc)
    {
      IGeneralUtilsMgd gu = CADFactory.GetGeneralUtils();
      ImportStreams = ImportBasins = ImportSubbasins = false;
      try
      {
        if (calc == WBT_CALC.TINGRIDDING)
        {
          var punti = Shapefile.ReadAllGeometries(Wm.InputTinGridding).SelectMany(g => g.Coordinates)
                               .Select(c => new CoordinateZ(c.X, c.Y, double.IsNaN(c.Z) ? 0 : c.Z)).ToList();
          if (punti.Count < 3)
          {
            gu.Prompt("\nWhiteboxTools: servono almeno 3 punti.\n");
            return;
          }
          double cella = Math.Max(punti.Max(p => p.X) - punti.Min(p => p.X), punti.Max(p => p.Y) - punti.Min(p => p.Y)) / 50;
          if (gu.GetReal("\nDimensione della cella del DEM <" + cella.ToString("0.###", CultureInfo.InvariantCulture) + ">: ", ref cella) < 0 || cella <= 0)
            return;
          Strumenti.TinGridding(punti, cella).Scrivi(Wm.Dem);
          gu.Prompt("\nDEM scritto in " + Wm.Dem + "\n");
          return;
        }

        if (!File.Exists(Wm.Dem))
        {
          gu.Prompt("\nWhiteboxTools: DEM non trovato (" + Wm.Dem + ").\n");
          return;
        }
        foreach (string shp in new[] { Wm.StreamShp, Wm.WatershedShp, Wm.StrahlerStreamsShp, Wm.StrahlerBasinsShp })
          File.Delete(shp);
        Raster dem = Raster.Leggi(Wm.Dem);
        double soglia = Math.Max(5, dem.V.Count(v => v != dem.NoData) / 100);
        if (gu.GetReal("\nSoglia di accumulo per la rete (celle) <" + soglia + ">: ", ref soglia) < 0)
          return;
        if (gu.GetString(0, "\nRisultati da importare: R rete, B bacini, S sottobacini <RB>: ", out string scelta) < 0)
          return;
        scelta = string.IsNullOrEmpty(scelta) ? "RB" : scelta.ToUpperInvariant();

        Raster puntatore = Strumenti.D8Pointer(Strumenti.FillDepressions(dem));
        Raster reticolo = Strumenti.ExtractStreams(Strumenti.D8FlowAccumulation(puntatore), soglia);
        Shapefile.WriteAllFeatures(Strumenti.RasterStreamsToVector(reticolo, puntatore), Wm.StreamShp);
        if (calc == WBT_CALC.BACWAT)
        {
          Raster bacini = scelta.Contains("S") ? Strumenti.Subbasins(puntatore, reticolo)
            : Strumenti.Watershed(puntatore, Enumerable.Range(0, dem.V.Length).Where(i => reticolo.V[i] > 0 && Strumenti.Valle(puntatore, i) < 0)
                                                       .Select(i => new Coordinate(dem.X(i), dem.Y(i))).ToList());
          Shapefile.WriteAllFeatures(Strumenti.RasterToVectorPolygons(bacini), Wm.WatershedShp);
        }
        else
        {
          Raster ordini = Strumenti.StrahlerStreamOrder(puntatore, reticolo);
          Shapefile.WriteAllFeatures(Strumenti.RasterStreamsToVector(ordini, puntatore), Wm.StrahlerStreamsShp);
          Shapefile.WriteAllFeatures(Strumenti.RasterToVectorPolygons(Strumenti.StrahlerOrderBasins(puntatore, ordini)), Wm.StrahlerBasinsShp);
        }
        ImportStreams = scelta.Contains("R");
        ImportBasins = scelta.Contains("B") || scelta.Contains("S");
        ImportSubbasins = scelta.Contains("S");
      }
      catch (Exception ex)
      {
        gu.Prompt("\nWhiteboxTools: " + ex.Message + "\n");
      }
    }
  }
}
