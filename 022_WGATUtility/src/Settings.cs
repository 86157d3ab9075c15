/*
 * Gives static command entry points and a small XML-persisted settings type. Most commands first
 * check that the project is initialised, point WBTManager at the project folder, run one
 * calculation and then, depending on the WBT import flags, pass the output shapefiles to
 * WGATutility for import. PointsToDem instead exports picked CAD points or blocks to a temporary
 * shapefile, grids it, and deletes the temporary files. The two OLD commands only open WGATForm,
 * and cdhorton opens the ParametriHorton dialog. SettingsSerializer writes and reads Settings as
 * XML, reporting failures in a message box instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace WGATUtility {
   public class Program{
       
       
       
      /// <summary>
      /// The filter accepts entities whose 5020 value is POINT or INSERT, grouped between the -4
      /// "&lt;or" and "or&gt;" markers.
      /// </summary>
      static public void PointsToDem() {
         //CDTranslator
         Quatania.CDTranslatorMgd.IDizionarioMgd pDiz = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("WGATUtility.dll");
         Quatania.CDTranslatorMgd.IDizionarioMgd xiImpGea = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("geimp.dll");

         if (!Quatania.ProjectManager.CDProjectManager.IsCDInizializzato())
            return;
         Quatania.CADInterfaceMgd.IEntityUtilsMgd entityUtils = Quatania.CADFactoryMgd.CADFactory.GetEntityUtils();
         Quatania.CADInterfaceMgd.IGeneralUtilsMgd gUtils = Quatania.CADFactoryMgd.CADFactory.GetGeneralUtils();
         string cdPath = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath();
         WBTManager.WBT.Wm.SetMainFolder(cdPath);

         // Both the export target and the cleanup at the end depend on this temp path under the
         // project's watersheds folder.
         string filePoints = cdPath + "\\watersheds\\temp\\tingriddingpnts.shp";
         GdtShapeIO.ShapeIO shpIO = new GdtShapeIO.ShapeIO(xiImpGea);
         shpIO.Tipo = GdtShapeIO.TIPO_SHAPE.POINTZ_SHAPE;
         shpIO.Shp_filename = filePoints;
         shpIO.Point2D = true;
         string Msg = pDiz.TrMsg("\nSelezionare punti/blocchi...");
         Quatania.CADInterfaceMgd.CADDatoArrayMgd filter = new Quatania.CADInterfaceMgd.CADDatoArrayMgd();
         filter.Add(-4, "<or");
         filter.Add(5020, "POINT");
         filter.Add(5020, "INSERT");
         filter.Add(-4, "or>");
         gUtils.Prompt(Msg);
         // The picked entity IDs are collected in shpIO.EntIDarray, which ExportSHP then writes. A
         // result of 0 ends the command before anything is exported.
         if (entityUtils.SSGetEntity(shpIO.EntIDarray, (string)null, (Quatania.CADInterfaceMgd.CADDatoArrayMgd)null, (Quatania.GenericDatoMgd.Point3DMgd)null, filter, 10003) == 0)
            return;
         
         // Any result other than 1 returns early, so gridding is skipped and any partly written
         // temp files are not deleted.
         if (shpIO.ExportSHP() != 1)
            return;

            // The input file must be set on Wm before Run, because TINGRIDDING reads it from
            // there.
            WBTManager.WBT.Wm.InputTinGridding = filePoints;           
            WBTManager.WBT.Run(WBTManager.WBT_CALC.TINGRIDDING);          

         // Removing every file whose name starts with tingriddingpnts also deletes the shapefile's
         // companion files (.shx, .dbf and others), not only the .shp.
         foreach (string file in Directory.GetFiles(cdPath + "\\watersheds\\temp\\", "tingriddingpnts*.*"))
            File.Delete(file);
      }

      static public void cdbacwgat() {
         //CDTranslator
         Quatania.CDTranslatorMgd.IDizionarioMgd pDiz = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("WGATUtility.dll");

         if (!Quatania.ProjectManager.CDProjectManager.IsCDInizializzato())
            return;

         string cdPath = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath();
         WBTManager.WBT.Wm.SetMainFolder(cdPath);
         WBTManager.WBT.Run(WBTManager.WBT_CALC.BACWAT);

         // With neither import flag set, the calculation still runs but nothing is imported.
         if (WBTManager.WBT.ImportStreams || WBTManager.WBT.ImportBasins) {
            WGATutility wgutility = new WGATutility();
            wgutility.FindSubbasinsFromStreamNet = WBTManager.WBT.ImportSubbasins;
            wgutility.Diz = pDiz;
            // The temp folder is set before any ImportResults call on this instance.
            wgutility.SetWBT_TempFolder();

            // Each import needs both its flag and its output file. A missing shapefile is skipped
            // without any message.
            if (File.Exists(WBTManager.WBT.Wm.StreamShp) && WBTManager.WBT.ImportStreams) {
               wgutility.ImportResults(WGATutility.SCRIPT_TYPE.STREAMS);
            }

            if (File.Exists(WBTManager.WBT.Wm.WatershedShp) && WBTManager.WBT.ImportBasins) {
               wgutility.ImportResults(WGATutility.SCRIPT_TYPE.WATERSHED);
            }
         }
      }

      /// <summary>
      /// Opens WGATForm modally with false as its second argument. cdstrahlerwgatOLD opens the same
      /// form with true.
      /// </summary>
      static public void cdbacwgatOLD() {
         //CDTranslator
         Quatania.CDTranslatorMgd.IDizionarioMgd pDiz = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("WGATUtility.dll");

         if (!Quatania.ProjectManager.CDProjectManager.IsCDInizializzato())
            return;
         WGATForm wgatfrm = new WGATForm(pDiz, false);
         wgatfrm.ShowDialog();
      }

      static public void cdstrahlerwgat() {
         //CDTranslator
         Quatania.CDTranslatorMgd.IDizionarioMgd pDiz = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("WGATUtility.dll");

         if (!Quatania.ProjectManager.CDProjectManager.IsCDInizializzato())
            return;

         string cdPath = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath();
         WBTManager.WBT.Wm.SetMainFolder(cdPath);
         WBTManager.WBT.Run(WBTManager.WBT_CALC.STRAHLER);

         if (WBTManager.WBT.ImportStreams || WBTManager.WBT.ImportBasins) {
            WGATutility wgutility = new WGATutility();
            wgutility.FindSubbasinsFromStreamNet = WBTManager.WBT.ImportSubbasins;
            wgutility.Diz = pDiz;
            wgutility.SetWBT_TempFolder();
            if (File.Exists(WBTManager.WBT.Wm.StreamShp) && WBTManager.WBT.ImportStreams) {
               wgutility.ImportResults(WGATutility.SCRIPT_TYPE.STREAMS);
            }

            // If both Strahler shapefiles exist, the basin-aware import is used. If only the
            // streams file exists, STRAHLER is used. If neither exists, no Strahler import
            // happens. Both branches also need ImportBasins.
            if (File.Exists(WBTManager.WBT.Wm.StrahlerBasinsShp) && File.Exists(WBTManager.WBT.Wm.StrahlerStreamsShp) && WBTManager.WBT.ImportBasins) {
               wgutility.ImportResults(WGATutility.SCRIPT_TYPE.STRAHLER_WITH_BAS);
            }
            else if (File.Exists(WBTManager.WBT.Wm.StrahlerStreamsShp) && WBTManager.WBT.ImportBasins) {
               wgutility.ImportResults(WGATutility.SCRIPT_TYPE.STRAHLER);
            }
         }
      }

      static public void cdstrahlerwgatOLD() {
         //CDTranslator
         Quatania.CDTranslatorMgd.IDizionarioMgd pDiz = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("WGATUtility.dll");

         if (!Quatania.ProjectManager.CDProjectManager.IsCDInizializzato())
            return;
         WGATForm wgatfrm = new WGATForm(pDiz, true);
         wgatfrm.ShowDialog();
      }

	  /// <summary>
	  /// Unlike the other commands, this one does not check that the project is initialised before
	  /// opening the dialog.
	  /// </summary>
	  static public void cdhorton()
	  {
		Quatania.CDTranslatorMgd.IDizionarioMgd pDiz = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("WGATUtility.dll");
		ParametriHorton frmHrt = new ParametriHorton(pDiz);
		frmHrt.ShowDialog();
	  }

  }

   /// <summary>
   /// XmlSerializer writes only the public Wgat_path property. A new instance starts with an empty
   /// string, not null.
   /// </summary>
   [Serializable()]
   public class Settings {
      private string wgat_path = "";

      public string Wgat_path {
         get { return wgat_path; }
         set { wgat_path = value; }
      }
   }

   public class SettingsSerializer{

      /// <summary>
      /// Creates or overwrites the file at path. On any exception it shows the message under the
      /// caption "CIVIL Design" and returns, so callers get no sign that the write failed.
      /// </summary>
      public static void WriteXML(Settings settings,string path) { 
      try{
        // Construct an instance of the XmlSerializer with the type            
        // of object that is being serialized.            
        XmlSerializer mySerializer = 
          new XmlSerializer(typeof(Settings));            
        // To write to a file, create a StreamWriter object.            
        StreamWriter myWriter = new StreamWriter(path);            
        mySerializer.Serialize(myWriter, settings);            
        myWriter.Close();
     }catch(Exception e){
        MessageBox.Show(null,e.Message,"CIVIL Design");
     }
   }

   /// <summary>
   /// Returns null both when the file is missing (silently) and when reading or deserialising fails
   /// (after a message box), so callers must check for null.
   /// </summary>
   public static Settings ReadXML(string path) {      
      Settings settings;
      try{
        if (!File.Exists(path))
           return null;
        // Construct an instance of the XmlSerializer with the type            
        // of object that is being serialized.            
        XmlSerializer mySerializer = new XmlSerializer(typeof(Settings));            
        // To read from a file, create a StreamReader object.            
        StreamReader myReader = new StreamReader(path);            
         settings = (Settings) mySerializer.Deserialize(myReader);
         myReader.Close();
         return settings;
      }catch(Exception e){
         // The owner, text, caption argument order means the fixed text is the message body and
         // the exception message becomes the caption.
         MessageBox.Show(null,"Error in reading \"Settings\" file",e.Message);
         return null;
      }
   }
}
}
