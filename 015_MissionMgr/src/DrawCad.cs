/*
 * Draws, erases and picks mission graphics in the host CAD drawing through the utility objects
 * returned by CADFactory, describing each entity as a CADDatoArrayMgd keyed by integer codes. The
 * redraw methods (DrawPhotoRects, DrawPhotoFrames) unlock the target layer, erase the entities
 * whose ids the caller keeps in its lists, draw one footprint or block reference per center while
 * appending the new ids to those same lists, then lock the layer again if it was locked before.
 * Most methods that change the drawing bracket the change between LockCurDoc(true) and
 * LockCurDoc(false). The interactive methods prompt for a line, two points or a polyline, then
 * return vertex data, an ascii handle, route xdata or a direction angle computed by GetAngle.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Quatania.GenericDatoMgd;
using Quatania.CDTranslatorMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDFoundationMix;
using Quatania.CDEngineeringMix;
using Quatania.CDGeometryMix;
using Quatania.CADFactoryMgd;


namespace MissionMgr
{
    public class DrawCad
    {
        /// <summary>
        /// Supplies the translated prompt and error texts through TrMsg, so the selection methods
        /// need an instance built with the IDizionarioMgd constructor.
        /// </summary>
        private IDizionarioMgd _diz;
        private string _nome = "";
        /// <summary>
        /// Name or handle looked up in the current database by the parameterless EraseFromDrawing;
        /// an empty value makes that method do nothing.
        /// </summary>
        private string _nomeInterno = "";
        private double _ang = 0;

        /// <summary>
        /// Win32 call used by _SetActiveMainWindow to bring the host process's main window to the
        /// foreground of its thread.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32")]
        private static extern IntPtr SetActiveWindow(IntPtr hwnd);

        /// <summary>
        /// Win32 call used by _EnableMainWindow; passing false blocks mouse and keyboard input to
        /// that window until it is enabled again.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32")]
        public static extern bool EnableWindow(IntPtr hWnd, bool Enabled);
        /// <summary>
        /// Leaves _diz null, so only methods that do not call TrMsg can be used on an instance
        /// built this way.
        /// </summary>
        public DrawCad()
        {
            
        }
        public DrawCad(IDizionarioMgd diz)
        {
            _diz = diz;
        }
        public string NomeInterno
        {
            get
            {
                return _nomeInterno; 
            }
            set 
            {
                  _nomeInterno = value;
            }
        }
        public double Ang
        {
            get
            {
                return _ang;
            }
            set
            {
                _ang = value;
            }
        }
        public string Nome
        {
            get
            {
                return _nome;
            }
            set
            {
                _nome = value;
            }
        }
        /// <summary>
        /// Returns the four corners of the ground footprint around center, axis-aligned, in the
        /// order top-left, bottom-left, bottom-right, top-right. For directions within π/4 of the x
        /// axis the image height lies along x; otherwise the width does.
        /// </summary>
        void GetRectPoints(Point3DMgd center, MissionDataMgr data,
              out Point3DMgd tl_pt0, out Point3DMgd bl_pt1, out Point3DMgd br_pt2, out Point3DMgd tr_pt3)
        {
            // Half-extents of the footprint; the image height and width swap roles depending on
            // the flight direction, so the rectangle stays axis-aligned but follows the image
            // orientation.
            double mult_w = 0;
            double mult_h = 0;
            if (data.Direction_along_x)
            {
                mult_w = data.Ground_img_height / 2;
                mult_h = data.Ground_img_width / 2;
            }
            else if (data.Direction_angle > Math.PI / 4)
            {
                mult_w = data.Ground_img_width / 2;
                mult_h = data.Ground_img_height / 2;
            }

            // Corners are flattened to z = 0 whatever the center's z is.
            tl_pt0 = new Point3DMgd(center.x - mult_w, center.y + mult_h, 0);
            bl_pt1 = new Point3DMgd(center.x - mult_w, center.y - mult_h, 0);
            br_pt2 = new Point3DMgd(center.x + mult_w, center.y - mult_h, 0);
            tr_pt3 = new Point3DMgd(center.x + mult_w, center.y + mult_h, 0);
        }
        /// <summary>
        /// Draws the closed outline of one footprint on layer, tags it with appname xdata, appends
        /// its id to poliIDs and returns the DrawPolyline result.
        /// </summary>
        int DrawRectPolyline(Point3DMgd center, MissionDataMgr data,
       string appname, string layer, ref List<IPolylineIDMgd> poliIDs)
        {
            IEntityUtilsMgd entUtils = CADFactory.GetEntityUtils();
            IGeneralUtilsMgd gralUtils = CADFactory.GetGeneralUtils();
            gralUtils.LockCurDoc(true);

            Point3DMgd tl_pt0 = null; Point3DMgd bl_pt1 = null; Point3DMgd br_pt2 = null; Point3DMgd tr_pt3 = null;
            GetRectPoints(center, data, out tl_pt0, out bl_pt1, out br_pt2, out tr_pt3);
            CADDatoArrayMgd vertexes = new CADDatoArrayMgd();
            vertexes.Add(0, tl_pt0);
            vertexes.Add(1, bl_pt1);
            vertexes.Add(2, br_pt2);
            vertexes.Add(3, tr_pt3);
            // The first corner is repeated as a fifth vertex so the ring is closed: tl, bl, br,
            // tr, tl.
            vertexes.Add(4, tl_pt0);

            CADDatoArrayMgd xdata = new CADDatoArrayMgd();
            // Code 1001 carries the application name, registering the xdata under appname so it
            // can be read back later.
            xdata.Add(1001, appname);

            CADDatoArrayMgd datiPolyline = new CADDatoArrayMgd();
            datiPolyline.Add(10, vertexes);
            // Xdata is nested under -3 and the layer under 8, next to the vertex list under 10.
            datiPolyline.Add(-3, xdata);
            datiPolyline.Add(8, layer);

            IPolylineIDMgd polyID = null;
            int iret = entUtils.DrawPolyline(out polyID, 10022, datiPolyline, null);
            // The id is kept so the next redraw can erase this outline through EraseFromDrawing.
            poliIDs.Add(polyID);

            // Display is refreshed both before and after the document is released.
            CADFactory.GetGeneralUtils().UpdateDisplay();
            gralUtils.LockCurDoc(false);
            CADFactory.GetGeneralUtils().UpdateDisplay();
            return iret;
        }
        /// <summary>
        /// Rebuilds the footprints of all centers: each center gets a solid fill drawn first and
        /// its outline drawn over it; a null centers list only clears the previous drawing.
        /// </summary>
        public void DrawPhotoRects(MissionDataMgr data, List<CenterData> centers,
            string appname, string layer, ref List<IPolylineIDMgd> poliIDs, ref List<IEntityIDMgd> soliIDs,int transparency)
        {
            ILayerIDMgd _layID = null;
            bool layeravailtobeLocked = false; string _layer = layer;
            // The polylines and the solids are both erased after the layer is unlocked.
            bool prevstate = SetlayerLock(ref _layID, _layer, layeravailtobeLocked);

            EraseFromDrawing(poliIDs);
            EraseEntitiesFromDrawing(soliIDs);

            if (centers != null)
            {
                for(int i=0; i<centers.Count(); i++)
                {
                    Point3DMgd center = centers[i]._pt;
                    DrawSolid(center, data, appname, layer, ref soliIDs,transparency);
                    DrawRectPolyline(center, data, appname, layer, ref poliIDs);
                }
            }


            // SetlayerLock returned the state found before unlocking, so the layer is locked again
            // only when it started out locked; a layer that was not found reports false and is
            // left as is.
            if (prevstate)
            {
                layeravailtobeLocked = true;
                SetlayerLock(ref _layID, _layer, layeravailtobeLocked);
            }

        }
        /// <summary>
        /// Erases every polyline in poliIDs and then empties the list, so the same list can collect
        /// the ids of the next drawing pass.
        /// </summary>
        internal void EraseFromDrawing(List<IPolylineIDMgd> poliIDs)
        {
            IEntityUtilsMgd _entUtils = CADFactory.GetEntityUtils();
            ITableUtilsMgd _tblUtils = CADFactory.GetTableUtils();
            IGeneralUtilsMgd _gralUtils = CADFactory.GetGeneralUtils();

            _gralUtils.LockCurDoc(true);

            foreach (IPolylineIDMgd polID in poliIDs)
            {
                _entUtils.EraseEntity(polID);
            }
            _gralUtils.LockCurDoc(false);

            poliIDs.Clear();
        }
        /// <summary>
        /// Same as EraseFromDrawing for general entity ids, but a null list is skipped and only a
        /// non-null list is cleared.
        /// </summary>
        internal void EraseEntitiesFromDrawing(List<IEntityIDMgd> poliIDs)
        {
            IEntityUtilsMgd _entUtils = CADFactory.GetEntityUtils();
            ITableUtilsMgd _tblUtils = CADFactory.GetTableUtils();
            IGeneralUtilsMgd _gralUtils = CADFactory.GetGeneralUtils();

            _gralUtils.LockCurDoc(true);

            if (poliIDs != null)
            {
                foreach (IEntityIDMgd polID in poliIDs)
                {
                    _entUtils.EraseEntity(polID);
                }
                poliIDs.Clear();
            }
            _gralUtils.LockCurDoc(false);

           
        }
        /// <summary>
        /// Sets the lock state of layname and returns the state it had before. The layer is looked
        /// up only when layID is null, and the found id is handed back through ref so a second call
        /// with the same variable skips the lookup. The layer is written only when its state
        /// actually changes; an unknown layer name leaves layID null and returns false.
        /// </summary>
        internal bool SetlayerLock(ref ILayerIDMgd layID, string layname, bool setlocked)
        {
            ITableUtilsMgd _tblUtils = CADFactory.GetTableUtils();
            IGeneralUtilsMgd _gralUtils = CADFactory.GetGeneralUtils();
            if (layID == null)
                _tblUtils.FindLayerByName(out layID, layname, null);

            bool prevstate = false;
            if (layID != null)
            {
                _gralUtils.LockCurDoc(true);
                layID.GetIsLocked(ref prevstate);
                if (prevstate&&!setlocked)
                    layID.SetIsLocked(setlocked);
                else if(!prevstate&&setlocked)
                    layID.SetIsLocked(setlocked);
                _gralUtils.LockCurDoc(false);
            }

            return prevstate;
        }
        /// <summary>
        /// Erases a single entity; a null id is ignored.
        /// </summary>
        internal void EraseEntFromDrawing(IEntityIDMgd poliID)
        {
            if (poliID != null)
            {
                IEntityUtilsMgd _entUtils = CADFactory.GetEntityUtils();
                ITableUtilsMgd _tblUtils = CADFactory.GetTableUtils();
                IGeneralUtilsMgd _gralUtils = CADFactory.GetGeneralUtils();

                _gralUtils.LockCurDoc(true);
                _entUtils.EraseEntity(poliID);
                poliID = null;
                _gralUtils.LockCurDoc(false);
            }

        }
        /// <summary>
        /// Adds layname with color under code 62 and, when linetype is non-empty, the linetype
        /// under code 6. An existing layer with that name is left untouched, so its color and
        /// linetype are not updated.
        /// </summary>
        public void Createlayer(string layname, int color, string linetype)
        {

            
            ITableUtilsMgd _tblUtils = CADFactory.GetTableUtils();
            IGeneralUtilsMgd _gralUtils = CADFactory.GetGeneralUtils();

            _gralUtils.LockCurDoc(true);
            ILayerIDMgd _layID = null;
            _tblUtils.FindLayerByName(out _layID, layname, null);


            if (_layID == null)
            {
                CADDatoArrayMgd _datilayer = new CADDatoArrayMgd();
                _datilayer.Add(62, color);
                if (linetype.Length > 0)
                    _datilayer.Add(6, linetype.ToString());

                _tblUtils.AddLayer(out _layID, layname, _datilayer, null);
            }

            _gralUtils.LockCurDoc(false);
         
        }
        /// <summary>
        /// Draws a graphical type 10035 entity on layname whose boundary data is nested under code
        /// 10210, and returns the new id through entID.
        /// </summary>
        public void DrawHatch(CADDatoArrayMgd datiPolyline, string layname, out IEntityIDMgd entID)
        {
            IEntityUtilsMgd entUtils = CADFactory.GetEntityUtils();
            IGeneralUtilsMgd _gralUtils = CADFactory.GetGeneralUtils();
            _gralUtils.LockCurDoc(true);

            CADDatoArrayMgd _datiHatch = new CADDatoArrayMgd();
            // A bare 10211 entry is added with no value ahead of the layer and boundary entries.
            _datiHatch.Add(10211);
            _datiHatch.Add(8, layname);
            _datiHatch.Add(10210, datiPolyline);


            entUtils.DrawEntity(out entID, 10035, _datiHatch, null);
            _gralUtils.LockCurDoc(false);
        }
        /// <summary>
        /// Draws the filled footprint for one center on layer, tagged with appname xdata and
        /// carrying the given transparency under code 47, and appends its id to soliIDs.
        /// </summary>
        public void DrawSolid(Point3DMgd center, MissionDataMgr data,
         string appname, string layer, ref List<IEntityIDMgd> soliIDs,int transparency)
        {
            IEntityUtilsMgd entUtils = CADFactory.GetEntityUtils();
            IGeneralUtilsMgd _gralUtils = CADFactory.GetGeneralUtils();
            _gralUtils.LockCurDoc(true);

            CADDatoArrayMgd xdata = new CADDatoArrayMgd();

            xdata.Add(1001, appname);
            Point3DMgd tl_pt0 = null; Point3DMgd bl_pt1 = null; Point3DMgd br_pt2 = null; Point3DMgd tr_pt3 = null;
            GetRectPoints(center, data, out tl_pt0, out bl_pt1, out br_pt2, out tr_pt3);
            CADDatoArrayMgd datiPolyline = new CADDatoArrayMgd();

            // The corners go in as bl, tl, br, tr under codes 10 to 13: two diagonal pairs rather
            // than the perimeter order used for the outline polyline.
            datiPolyline.Add(10, bl_pt1);
            datiPolyline.Add(11, tl_pt0);
            datiPolyline.Add(12, br_pt2);
            datiPolyline.Add(13, tr_pt3);
            datiPolyline.Add(8,layer);
            datiPolyline.Add(-3, xdata);
            datiPolyline.Add(47,transparency);
            IEntityIDMgd soliID;
            entUtils.DrawEntity(out soliID, 10026, datiPolyline, null);

            soliIDs.Add(soliID);

            _gralUtils.LockCurDoc(false);
        }
        /// <summary>
        /// Draws a constant-width polyline from the caller's vertex data and returns its id. The
        /// xdata, layer and width entries are added to the caller's datiPolyline object itself, not
        /// to a copy.
        /// </summary>
        public IPolylineIDMgd DrawPolyline(CADDatoArrayMgd xdata, ref string asciihandle, string layname, CADDatoArrayMgd datiPolyline, double polywidth)
        {
            IEntityUtilsMgd entUtils = CADFactory.GetEntityUtils();
            IGeneralUtilsMgd _gralUtils = CADFactory.GetGeneralUtils();
            _gralUtils.LockCurDoc(true);
            if (xdata != null)
                datiPolyline.Add(-3, xdata);

            datiPolyline.Add(8, layname);
            // Equal start width (40) and end width (41) give a uniform width along the polyline.
            datiPolyline.Add(40, polywidth);
            datiPolyline.Add(41, polywidth);

            IPolylineIDMgd polID = null;
            int iret = entUtils.DrawPolyline(out polID, 10022, datiPolyline, null);
            // The handle is read back only when drawing returned 1 and the caller passed an empty
            // string; a non-empty asciihandle is kept unchanged.
            if (iret == 1 && asciihandle.Length == 0)
                polID.GetAsciiHandle(ref asciihandle);

            _gralUtils.UpdateDisplay();
            _gralUtils.LockCurDoc(false);
            _gralUtils.UpdateDisplay();
            return polID;
        }
        /// <summary>
        /// Rewrites the start and end width of an existing polyline; unlike the drawing methods it
        /// does not lock the document. The result of SetDato is returned.
        /// </summary>
        public int Update2DPolywidth(ref IPolylineIDMgd poly2d, double polywidth)
        {
            CADDatoArrayMgd _datiPolyline = new CADDatoArrayMgd();
            _datiPolyline.Add(40, polywidth);
            _datiPolyline.Add(41, polywidth);
            int iret = poly2d.SetDato(_datiPolyline);
            CADFactory.GetGeneralUtils().UpdateDisplay();
            return iret;
        }
        /// <summary>
        /// Attaches xdata to surveypolID that holds asciihandle under code 1005, preceded by the
        /// application name only when xappname is non-empty. Returns true whatever SetDato reports.
        /// </summary>
        public bool Addxdata2(IPolylineIDMgd surveypolID, string xappname, string asciihandle)
        {
            CADDatoArrayMgd _data1002 = new CADDatoArrayMgd();
            if(xappname.Length>0)
                _data1002.Add(1001, xappname);
            _data1002.Add(1005, asciihandle);

            CADDatoArrayMgd datixdata = new CADDatoArrayMgd();
            datixdata.Add(-3, _data1002);

            surveypolID.SetDato(datixdata);
            return true;
        }
        /// <summary>
        /// Draws a graphical type 10023 polyline on layname and tags it with xdata: xappname, then
        /// layname and dtmlayer as two 1003 entries, then asciihandle as 1005 when it is not empty.
        /// The same ref string serves two ways: a non-empty value is stored as a link, while an
        /// empty one is filled with the new polyline's own handle after a successful draw.
        /// </summary>
        public IPolylineIDMgd Draw3DPolyline(string xappname, ref string asciihandle, string layname, CADDatoArrayMgd datiPolyline, double polywidth, string dtmlayer)
        {

            IEntityUtilsMgd entUtils = CADFactory.GetEntityUtils();
            IGeneralUtilsMgd _gralUtils = CADFactory.GetGeneralUtils();
            _gralUtils.LockCurDoc(true);

            CADDatoArrayMgd _data1002 = new CADDatoArrayMgd();
            _data1002.Add(1001, xappname);
            _data1002.Add(1003, layname);
            _data1002.Add(1003, dtmlayer);
            if(asciihandle.Length>0)
                _data1002.Add(1005, asciihandle);

            datiPolyline.Add(-3, _data1002);
            datiPolyline.Add(8, layname);

            IPolylineIDMgd polyID = null;
            int iret = entUtils.DrawPolyline(out polyID, 10023, datiPolyline, null);
            if (iret == 1 && asciihandle.Length == 0)
                polyID.GetAsciiHandle(ref asciihandle);

            CADFactory.GetGeneralUtils().UpdateDisplay();
            _gralUtils.LockCurDoc(false);
            CADFactory.GetGeneralUtils().UpdateDisplay();

            return polyID;
        }
        /// <summary>
        /// Lets the user pick an object with selector code 5006 and, when the picked entity is a
        /// polyline, writes the fixed values 0.3, 0.2 and 0.6 under code 42, indexed 0 to 2, into
        /// its vertex data.
        /// </summary>
        public void SelICPolilinea()
        {
            

            Point3DMgd publine = new Point3DMgd();
           
            ICDObjectMgd obj = null;
            IEntityIDMgd entID = CDSelector.SelICDObject(5006, "Ciao Polilinea", publine, out obj);

            if (entID != null)
            {
                IPolilinea ipoli = obj as IPolilinea;

                if (entID is IPolylineIDMgd)
                {
                    CADDatoArrayMgd _datiPolyline = new CADDatoArrayMgd();
                    CADDatoArrayMgd cv = new CADDatoArrayMgd();
                    cv.Add(0, 0.3);
                    cv.Add(1, 0.2);
                    cv.Add(2, 0.6);

                    _datiPolyline.Add(42, cv);

                    (entID as IPolylineIDMgd).SetVertexes(_datiPolyline);
                }

            }
        }

        /// <summary>
        /// Prompts for one line entity and returns its start and end points, plus the angle values
        /// from GetAngle. Every branch sets exiterr, so the loop runs exactly once: a cancelled
        /// pick or an entity of another type shows the error box and returns 0 with the points
        /// untouched and angdir 0.
        /// </summary>
        public int GetLine(ref Point3DMgd inipt, ref Point3DMgd endpt, out double angdir, ref double angletri, ref int direction)
        {
            int iret = 0; angdir = 0;
            IEntityUtilsMgd _entUtils = CADFactory.GetEntityUtils();

            IEntityIDMgd dirline = null;
            Point3DMgd retpt = null;
            bool exiterr = false;
            string _msgerr = _diz.TrMsg("Entità selezionata non valida!");

            while (!exiterr)
            {
                if (_entUtils.SelEntity(_diz.TrMsg("\nSeleziona la linea 2D di direzione di volo..."), out dirline, out retpt) == 1)
                {
                    // Only graphical type 10020 is accepted; its two end points are read from
                    // codes 10 and 11.
                    if (dirline.GetGraphicalType() == 10020)
                    {

                        CADDatoArrayMgd _datiLine = new CADDatoArrayMgd();
                        _datiLine.Add(10);
                        _datiLine.Add(11);
                        iret = dirline.GetDato(_datiLine);

                        inipt = _datiLine[0].GetPunto();
                        endpt = _datiLine[1].GetPunto();
                        GetAngle(inipt,endpt,ref angdir, ref angletri,ref direction);
                        exiterr = true;
                    }
                    else
                    {
                        exiterr = true;
                        System.Windows.Forms.MessageBox.Show(_msgerr, "CIVIL Design");
                    }

                }
                else
                {
                    exiterr = true;
                    System.Windows.Forms.MessageBox.Show(_msgerr, "CIVIL Design");
                }

            }

           
            return iret;
        }
        /// <summary>
        /// Asks for two points, draws a type 10020 line between them, returns its id through
        /// dirline, and returns its stored end points with the angle values from GetAngle. A
        /// successful GetPoint returns 5100. Cancelling the first point shows the error box and
        /// ends with 0. Cancelling the second point leaves exiterr false, so the loop starts over
        /// at the first point.
        /// </summary>
        public int GetLine2Pt(ref IEntityIDMgd dirline, ref Point3DMgd inipt, ref Point3DMgd endpt, out double angdir, ref double angletri, ref int direction)
        {
            int iret = 0; angdir = 0;
            IEntityUtilsMgd _entUtils = CADFactory.GetEntityUtils();

            Point3DMgd retpt1 = null; Point3DMgd retpt2 = null;
            bool exiterr = false;
            string _msgerr = _diz.TrMsg("Entità selezionata non valida!");
            CADFactory.GetGeneralUtils().LockCurDoc(true);
            while (!exiterr)
            {
                if (CADFactory.GetGeneralUtils().GetPoint(retpt1, _diz.TrMsg("\nSeleziona primo punto..."), out retpt1) == 5100)
                {
                    CADFactory.GetGeneralUtils().LockCurDoc(true);
                    CADDatoArrayMgd _datiLine = new CADDatoArrayMgd();
                    _datiLine.Add(10,retpt1);
                    // The first point is passed in as the base point of the second prompt.
                    if (CADFactory.GetGeneralUtils().GetPoint(retpt1, _diz.TrMsg("\nSeleziona secondo punto..."), out retpt2) == 5100)
                    {
                        _datiLine.Add(11, retpt2);
                        // The angle comes from the picked points, while inipt and endpt are read
                        // back from the drawn entity.
                        GetAngle(retpt1, retpt2, ref angdir, ref angletri, ref direction);
                        _entUtils.DrawEntity(out dirline, 10020, _datiLine, null);
                       
                        iret = dirline.GetDato(_datiLine);

                        inipt = _datiLine[0].GetPunto();
                        endpt = _datiLine[1].GetPunto();
                        exiterr = true;
                        
                    }
                    CADFactory.GetGeneralUtils().LockCurDoc(false);
                    CADFactory.GetGeneralUtils().UpdateDisplay();
                    
                }
                else
                {
                    exiterr = true;
                    System.Windows.Forms.MessageBox.Show(_msgerr, "CIVIL Design");
                }

            }

            CADFactory.GetGeneralUtils().LockCurDoc(false);
            return iret;
        }
        /// <summary>
        /// Computes the direction of the segment inipt to endpt as an angle in radians from the
        /// positive x axis. triangdir is the acute angle with the x axis. direction is 1 for NE, 2
        /// for SW, 3 for NW, 4 for SE, and 0 when the segment is axis-parallel. Example: (0,0) to
        /// (3,4) gives asin(4/5) = 0.927 and NE, so direction 1; to (-3,-4) gives π + 0.927 = 4.069
        /// (SW).
        /// </summary>
        public void GetAngle(Point3DMgd inipt, Point3DMgd endpt, ref double angdir, ref double triangdir, ref int direction)
        {
            Double  cateto = Math.Abs(endpt.y - inipt.y);
            Double ipotenusa = Math.Sqrt(Math.Pow(inipt.x - endpt.x, 2) + Math.Pow(inipt.y - endpt.y, 2));
            // asin of |dy| over the length always lies in [0, π/2], so the branches below map it
            // into the correct quadrant. Coinciding points give 0/0, which is NaN.
            angdir = Math.Asin((cateto / ipotenusa));
            // Taken before the quadrant adjustment, so it stays the acute angle, for example 0.927
            // for all four diagonal cases above.
            triangdir = Math.Abs(angdir);
            direction = 0;
            if (inipt.x < endpt.x && endpt.y > inipt.y)//NE
            {
                direction = 1;
            }
            else if (inipt.x > endpt.x && endpt.y < inipt.y)//SW
            {
                direction = 2;
                angdir = Math.PI + angdir;
            }
            else if (inipt.x > endpt.x && endpt.y > inipt.y)//NW
            {
                direction = 3;
                angdir = Math.PI - angdir;
            }
            else if (inipt.x < endpt.x && endpt.y < inipt.y)//SE
            {
                direction = 4;
                // SE example: (0,0) to (3,-4) gives 2π - 0.927 = 5.356.
                angdir = (2 * Math.PI) - Math.Abs(angdir);

            }
            else if (endpt.x < inipt.x)//W
            {
                angdir = Math.PI;
            }
            else if (endpt.y < inipt.y)//S
            {
                angdir = 1.5 * Math.PI;
            }
        }
        /// <summary>
        /// Prompts for a polyline, reads its vertices into datiPol and closes it in the drawing
        /// through AddPolyVertex when its ends differ. As in GetLine, the loop makes a single pass,
        /// and an empty pick shows the error box and returns 0 with datiPol null.
        /// </summary>
        public int GetPoly(string msg, out CADDatoArrayMgd datiPol, out IPolylineIDMgd polID)
        {
            int iret = 0; datiPol = null;
            IEntityUtilsMgd _entUtils = CADFactory.GetEntityUtils();

            polID = null;
            Point3DMgd retpt = null;
            bool exiterr = false;
            string _msgerr = _diz.TrMsg("Entità selezionata non valida!");

            while (!exiterr)
            {
                _entUtils.SelPolyline(msg, out polID, out retpt);
                if (polID != null && polID != null)
                {
                    CADFactory.GetGeneralUtils().LockCurDoc(true);

                    datiPol = new CADDatoArrayMgd();

                    int tipovertices = -1;
                    // Graphical types 10022, 10023 and 10021 all request their vertices under key
                    // 10; any other type leaves tipovertices at -1 and requests no key.
                    if (polID.GetGraphicalType() == 10022)
                    {
                        tipovertices = 10;
                        datiPol.Add(tipovertices);
                    }
                    else if (polID.GetGraphicalType() == 10023)
                    {
                        tipovertices = 10;
                        datiPol.Add(tipovertices);
                    }
                    else if (polID.GetGraphicalType() == 10021)
                    {
                        tipovertices = 10;
                        datiPol.Add(tipovertices);
                    }


                   
                        iret = polID.GetVertexes(datiPol);
                        // A return of 1 means the polyline was rewritten with an extra closing
                        // vertex, so the vertices are read again to include it.
                        if (AddPolyVertex(ref datiPol, tipovertices, ref polID)==1)
                            iret = polID.GetVertexes(datiPol);
                    

                    exiterr = true;

                    CADFactory.GetGeneralUtils().LockCurDoc(false);
                }
                else
                {
                    exiterr = true;
                    System.Windows.Forms.MessageBox.Show(_msgerr, "CIVIL Design");
                }

            }

            return iret;
        }
        /// <summary>
        /// Makes the polyline's vertex list end where it starts. When first and last vertex differ
        /// by more than 1e-9 in x, y or z, the list is rebuilt as all vertices plus a copy of the
        /// first one and written back with SetVertexes, and that result is returned. Otherwise 0 is
        /// returned and nothing is written. Example: (0,0),(10,0),(10,5) becomes
        /// (0,0),(10,0),(10,5),(0,0).
        /// </summary>
        public int AddPolyVertex(ref CADDatoArrayMgd datiPol, int typeVertex, ref IPolylineIDMgd polID)
        {
            int iret = 0;
            CADDatoArrayMgd _punti = datiPol.GetArray(typeVertex);

            Point3DMgd FirstVertex = new Point3DMgd();
            Point3DMgd LastVertex = new Point3DMgd();
            for (int i = 0; i < _punti.GetCount(); i++)
            {
                if (i == 0)
                {
                    FirstVertex.x = _punti[i].GetPunto().x;
                    FirstVertex.y = _punti[i].GetPunto().y;
                    FirstVertex.z = _punti[i].GetPunto().z;
                }
                if (i == _punti.GetCount() - 1)
                {
                    LastVertex.x = _punti[i].GetPunto().x;
                    LastVertex.y = _punti[i].GetPunto().y;
                    LastVertex.z = _punti[i].GetPunto().z;

                }
            }

            if(Math.Abs(FirstVertex.x-LastVertex.x)>0.000000001 || Math.Abs(FirstVertex.y - LastVertex.y) > 0.000000001 || Math.Abs(FirstVertex.z - LastVertex.z) > 0.000000001)
            {

                // datiPol is cleared but _punti still holds the vertex array taken from it, and
                // the copy below reads from _punti.
                datiPol.Clear();

                CADDatoArrayMgd _puntiInvertiti = new CADDatoArrayMgd();
                int k = 0;
                for (k = 0; k < _punti.GetCount(); k++)
                {
                        _puntiInvertiti.Add(k, _punti[k].GetPunto());
                    
                }
                _puntiInvertiti.Add(k, FirstVertex);

                datiPol.Add(typeVertex, _puntiInvertiti);

                iret = polID.SetVertexes(datiPol);
            }
            return iret;
        }
        /// <summary>
        /// Prompts for a polyline and accepts it only if its xdata under xappname names routelayer
        /// as its second value. On success it returns the vertices under key 10, fills rdata from
        /// the xdata, and stores the polyline's handle in rdata._routeasciihandle. rdata is
        /// replaced by a new RouteXdata as soon as a polyline is picked, even when it is later
        /// rejected.
        /// </summary>
        public int GetRoutePoly(string msg,string xappname,string routelayer, out CADDatoArrayMgd datiPol, out IPolylineIDMgd polID, ref RouteXdata rdata)
        {
            int iret = 0; datiPol = null;
            IEntityUtilsMgd _entUtils = CADFactory.GetEntityUtils();

            polID = null;
            Point3DMgd retpt = null;
            bool exiterr = false;
            string _msgerr = _diz.TrMsg("Entità selezionata non valida!");

            while (!exiterr)
            {
                _entUtils.SelPolyline(msg, out polID, out retpt);
                if (polID != null && polID != null)
                {
                    rdata = new RouteXdata();
                    CADDatoArrayMgd _xdata = new CADDatoArrayMgd(); 
                    // A non-zero GetXData result means xdata for xappname exists; without it the
                    // pick is rejected with the error box.
                    if(polID.GetXData(xappname,_xdata)!=0)
                    {
                        bool sonocorretto = false;
                        // Values are read by position: 0 is read and not used, 1 the layer, 2
                        // _fov, 3 _elev, 4 and 5 the two combo indexes, 6 _direction_angle, 7
                        // _angletri, 8 _directiontri. Entries past index 8 are ignored.
                        for(int i=0;i<_xdata.GetCount(); i++)
                        {
                            // A layer mismatch at position 1 sets exiterr, which stops the reading
                            // here and leaves sonocorretto false, so the pick is rejected. Xdata
                            // with fewer than two entries is rejected the same way.
                            if (exiterr)
                                break;
                            switch(i)
                            {
                                case 0:
                                    string nome = _xdata[i].GetStringa();
                                    break;
                                case 1:
                                    rdata._layer=_xdata[i].GetStringa();
                                    if (rdata._layer == routelayer)
                                        sonocorretto = true;
                                    else
                                        exiterr = true;
                                    break;
                                case 2:
                                    rdata._fov = _xdata[i].GetDouble();
                                    break;
                                case 3:
                                    rdata._elev = _xdata[i].GetDouble();
                                    break;
                                case 4:
                                    rdata._cb_overlap_index = _xdata[i].GetIntero();
                                    break;
                                case 5:
                                    rdata._cb_ratio_index = _xdata[i].GetIntero();
                                    break;
                                case 6:
                                    rdata._direction_angle = _xdata[i].GetDouble();
                                    break;
                                case 7:
                                    rdata._angletri = _xdata[i].GetDouble();
                                    break;
                                case 8:
                                    rdata._directiontri = _xdata[i].GetIntero();
                                    break;

                            }

                        }
                        if (sonocorretto)
                        {
                            CADFactory.GetGeneralUtils().LockCurDoc(true);

                            datiPol = new CADDatoArrayMgd();
                            datiPol.Add(10);
                            iret = polID.GetVertexes(datiPol);

                            polID.GetAsciiHandle(ref rdata._routeasciihandle);

                            exiterr = true;

                            CADFactory.GetGeneralUtils().LockCurDoc(false);
                        }
                        else
                        {
                            exiterr = true;
                            System.Windows.Forms.MessageBox.Show(_msgerr, "CIVIL Design");
                        }

                    }
                    else
                    {
                        exiterr = true;
                        System.Windows.Forms.MessageBox.Show(_msgerr, "CIVIL Design");
                    }
                }
                else
                {
                    exiterr = true;
                    System.Windows.Forms.MessageBox.Show(_msgerr, "CIVIL Design");
                }

            }

            return iret;
        }
        /// <summary>
        /// Reads the vertices of a known polyline into datiPol, which the caller must already have
        /// set up with the wanted vertex key, such as 10. A null id returns 0 and leaves datiPol
        /// unchanged.
        /// </summary>
        public int GetPolyFromId(IPolylineIDMgd polID, ref CADDatoArrayMgd datiPol)
        {
            int iret = 0;
            if (polID != null && polID != null)
            {
                CADFactory.GetGeneralUtils().LockCurDoc(true);
                iret = polID.GetVertexes(datiPol);
                CADFactory.GetGeneralUtils().LockCurDoc(false);
            }
             return iret;
        }
        public void _SetActiveMainWindow()
        {
            IntPtr intPtr;
            intPtr = SetActiveWindow(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
        }
        public void _EnableMainWindow(bool enable)
        {
            EnableWindow(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle, enable);
        }
        /// <summary>
        /// Redraws one block reference per center, each rotated by that center's _angle and scaled
        /// by scalex and scaley. It uses the same unlock, erase, draw and relock steps as
        /// DrawPhotoRects, with blkrefIDs as the list of ids.
        /// </summary>
        public void DrawPhotoFrames(string mainfolder, string blockdefname, List<CenterData> centers,
          ref List<IEntityIDMgd> blkrefIDs, CADDatoArrayMgd xdata, string layer,double scalex,double scaley)
        {

            ILayerIDMgd _layID = null;
            bool layeravailtobeLocked = false; string _layer = layer;
            bool prevstate = SetlayerLock(ref _layID, _layer, layeravailtobeLocked);

            EraseEntitiesFromDrawing(blkrefIDs);


            if (centers != null)
            {
                for (int i = 0; i < centers.Count(); i++)
                {
                    Point3DMgd center = centers[i]._pt;
                    DisegnaBlocco(mainfolder, blockdefname,scalex,scaley, center, centers[i]._angle, layer, xdata,ref blkrefIDs);
                }
            }


            if (prevstate)
            {
                layeravailtobeLocked = true;
                SetlayerLock(ref _layID, _layer, layeravailtobeLocked);
            }

        }
        /// <summary>
        /// Inserts one reference to blockdefname at pnt, with rotation az under code 50 and scale
        /// (scalex, scaley, 1) under code 41. The .dwg file is looked for first in
        /// mainfolder\BLOCKS and then in mainfolder\support\BLOCKS. If neither exists, a message
        /// box is shown and 0 is returned before the document is locked, even when the definition
        /// is already in the drawing.
        /// </summary>
        internal int DisegnaBlocco(string mainfolder, string blockdefname,double scalex,double scaley, Point3DMgd pnt, double az, string layer,
            CADDatoArrayMgd xdata, ref List<IEntityIDMgd> blkrefIDs)
        {
            int ret = 0;
            string blockpath = mainfolder + "\\BLOCKS\\" + blockdefname + ".dwg";
            if (!System.IO.File.Exists(blockpath))
            {
                blockpath = mainfolder + "\\support\\BLOCKS\\" + blockdefname + ".dwg";
                if (!System.IO.File.Exists(blockpath))
                {
                    System.Windows.Forms.MessageBox.Show("Block not found: " + blockpath);
                    return ret;
                }
            }

            CADFactory.GetGeneralUtils().LockCurDoc(true);
            IEntityUtilsMgd entUtils = CADFactory.GetEntityUtils();
            ITableUtilsMgd _tblUtils = CADFactory.GetTableUtils();
            IGeneralUtilsMgd _gralUtils = CADFactory.GetGeneralUtils();

            IBlockIDMgd blkDefID = null;
            ITableRecordIDMgd tblRecID;
            // The definition is searched in table 10053 first; it is loaded from the file and
            // inserted only when the drawing does not have it yet, so later calls reuse it.
            ret = _tblUtils.FindTableRecord(out tblRecID, 10053, blockdefname, null);

            if (tblRecID == null)
            {
                IDatabaseMgd database2 = null;
                _gralUtils.ReadDbFromFile(out database2, blockpath);
                if (database2 != null)
                    _tblUtils.Insert(out blkDefID, blockdefname, database2, null, false);
               
            }
            else
                blkDefID = tblRecID as IBlockIDMgd;

                // When no definition could be found or loaded, nothing is drawn and the return
                // value is the lookup result.
                if (blkDefID != null)
            {
                CADDatoArrayMgd xmasterblkref = new CADDatoArrayMgd();

                xmasterblkref.Add(10, pnt);
                xmasterblkref.Add(50, az);
                xmasterblkref.Add(41,new Point3DMgd(scalex,scaley,1));
                xmasterblkref.Add(8, layer);
                if (xdata != null)
                    xmasterblkref.Add(-3,xdata);

                IBlockRefIDMgd blkrefID = null;
                ret = entUtils.DrawBlockRef(out blkrefID, blkDefID, xmasterblkref, null);
                // The new id is appended so the next DrawPhotoFrames call can erase this
                // reference.
                blkrefIDs.Add(blkrefID);


            }
            CADFactory.GetGeneralUtils().LockCurDoc(false);

            return ret;
        }
        /// <summary>
        /// Erases the single entity whose id is found in the current database under _nomeInterno; a
        /// non-zero GetEntityID result means it was found. This overload does not lock the
        /// document.
        /// </summary>
        internal void EraseFromDrawing()
        {
            IEntityUtilsMgd _entUtils = CADFactory.GetEntityUtils();
            ITableUtilsMgd _tblUtils = CADFactory.GetTableUtils();
            IGeneralUtilsMgd _gralUtils = CADFactory.GetGeneralUtils();

            if (_nomeInterno!="")
            {
                IDatabaseMgd db = null;
                _gralUtils.GetCurDb(out db);

                IEntityIDMgd entID = null;
                int ret = db.GetEntityID(out entID, _nomeInterno);
                if (ret != 0)
                {
                    _entUtils.EraseEntity(entID);
                }
            }

        }
    }
}
