/*
 * Holds the settings and results of a drone photo survey and computes from them the camera
 * footprint on the ground, a back-and-forth route over a survey polygon, photo centres along that
 * route, flight time, and route legs that follow a ground model. GetGroundPhotoDims has to set
 * Ground_img_width and Ground_img_height first, because the route, photo and timing methods all
 * space their points from those two values. GetBoundingBox and GetPolySegments fill BL/TR and
 * Seg_lowy/Seg_lowx, and GetInitSegment reads them to build a first sweep line. GetInitSegment's
 * outputs match CreateRoute2's parameters. The route vertices are kept under code 10 in Routepoly.
 * Methods that read the drawn route through RoutepolID lock the current document around their CAD
 * queries.
 */
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Xml;
using System.Xml.Serialization;

namespace MissionMgr
{
    [Serializable]
    public partial class MissionDataMgr
    {
        //entities handles
        [NonSerialized]
        string _fullpathfile = "";
        [NonSerialized]
        string _appname = "";
        [XmlElement]
        string _missname = "";
        [NonSerialized]
        string _routeasciihandle = "";
        [NonSerialized]
        string _assemblyfolder = "";
        [NonSerialized]
        string _blockdefname = "";

        //initial data
        [NonSerialized]
        double _blockdef_width = 0;
        [NonSerialized]
        double _blockdef_height = 0;

        //drawing colors
        [XmlElement]
        int _routecolor = 1;
        [XmlElement]
        int _photocolor = 3;
        [XmlElement]
        int _imagecolor = 6;

        //survey data
        [XmlElement]
        double _fieldOfView = 0;
        /// <summary>
        /// Width and height of the image, read as _w and _h by GetGroundPhotoDims. _h must be
        /// nonzero before the footprint is computed.
        /// </summary>
        [XmlElement]
        Combodata _aspectratio = new Combodata(0, 0);
        [XmlElement]
        double _mission_elev = 0;
        //stream overlap
        [XmlElement]
        double _stream_overlap = 0;
        [XmlElement]
        string _sistIn = "";
        /// <summary>
        /// Output coordinate system name. The full constructor sets it to "WGS84".
        /// </summary>
        [XmlElement]
        string _sistOut;

        //Results
        // image size at elevation 
        [NonSerialized]
        double _ground_img_width = 0;
        [NonSerialized]
        double _ground_img_height = 0;
        /// <summary>
        /// Lowest along-track overlap that GetImageOverlap still accepts.
        /// </summary>
        [NonSerialized]
        double _min_img_overlap = 0.6;
        /// <summary>
        /// Along-track fraction shared by consecutive photos. Photo spacing along the route is
        /// height × (1 − overlap).
        /// </summary>
        [NonSerialized]
        double _img_overlap = 0;

        //contour and angle
        [NonSerialized]
        int _directiontri = 0;
        /// <summary>
        /// Flight direction in radians, since it is fed to Math.Cos and Math.Sin. The initial −1
        /// makes Direction_along_x false.
        /// </summary>
        [NonSerialized]
        double _direction_angle = -1;
        /// <summary>
        /// Tilt angle in radians. GetInitSegment uses its cosine or tangent to incline the first
        /// sweep line.
        /// </summary>
        [NonSerialized]
        double _angletri = -1;
        [NonSerialized]
        double _cruise_speed = 0;

        /// <summary>
        /// Time between shots. GetImageOverlap multiplies it by Cruise_speed to get the ground
        /// distance between photos.
        /// </summary>
        [NonSerialized]
        double _timelapse = 0;
        //survey contour
        [NonSerialized]
        CADDatoArrayMgd _surveypoly = null;
        [NonSerialized]
        IPolylineIDMgd _surveypolID = null;
        [NonSerialized]
        List<Segment> _surveySegments = null;
        /// <summary>
        /// Polygon segment whose end point has the lowest y, as set by GetPolySegments.
        /// GetInitSegment starts mostly horizontal sweeps from that end point.
        /// </summary>
        [NonSerialized]
        Segment _seg_lowy;
        /// <summary>
        /// Polygon segment whose end point has the lowest x. GetInitSegment starts steep sweeps
        /// from that end point.
        /// </summary>
        [NonSerialized]
        Segment _seg_lowx;
        /// <summary>
        /// Bottom-left and top-right corners of the survey's x/y bounding box, as GetBoundingBox
        /// fills them. The z value is not set there.
        /// </summary>
        [NonSerialized]
        Point3DMgd _BL;
        [NonSerialized]
        Point3DMgd _TR;

        //drone routes
        [NonSerialized]
        CADDatoArrayMgd _routepoly = new CADDatoArrayMgd();
        [NonSerialized]
        IPolylineIDMgd _routepolID = null;
        [NonSerialized]
        IPolylineIDMgd _route3DpolID = null;
        /// <summary>
        /// Vertex list that GetLegs splits when it is given a 3D route id.
        /// </summary>
        [NonSerialized]
        CADDatoArrayMgd _drone3droutepoly = null;
        [NonSerialized]
        double _routelength = 0;
        [NonSerialized]
        double _cruisetime = 0;
        //direction
        [XmlElement]
        Point3DMgd _inipt_direction = new Point3DMgd();
        [XmlElement]
        Point3DMgd _endpt_direction = new Point3DMgd();
        [NonSerialized]
        IEntityIDMgd _directionline;
        //photo data
        [NonSerialized]
        List<CenterData> _photocenters;
        [XmlElement]
        Photocamera _phcamera = new Photocamera();

        [NonSerialized]
        List<IEntityIDMgd> _photoBlkrefIDs = new List<IEntityIDMgd>();

        //image data
        [NonSerialized]
        List<CenterData> _imagecenters;
        [NonSerialized]
        List<IEntityIDMgd> _imgBlkrefIDs = new List<IEntityIDMgd>();
        [NonSerialized]
        IPolylineIDMgd _imgRoutepolID = null;
        [NonSerialized]
        List<IEntityIDMgd> _arrowBlkrefIDs = new List<IEntityIDMgd>();

        //dtm
        List<Polygon> _dtm = new List<Polygon>();

        /// <summary>
        /// Parameterless constructor, which XmlSerializer needs in order to create instances when
        /// reading a mission back.
        /// </summary>
        public MissionDataMgr(): base()
        { }

        /// <summary>
        /// Sets the block definition name and size, the folder and the names. The output system
        /// defaults to "WGS84", and the route handle starts empty.
        /// </summary>
        public MissionDataMgr(string blockdefname, double cdrect_width, double cdrect_height, string assemblyfolder, string appname, string missname)
        {
            Blockdefname = blockdefname;
            Assemblyfolder = assemblyfolder;
            Blockdef_width = cdrect_width;
            Blockdef_height = cdrect_height;
            Appname = appname;
            Missname = missname;
            SistOut = "WGS84";
            Routeasciihandle = "";
        }
        #region properties
        public string Fullpathfile
        {
            get
            {
                return _fullpathfile;
            }
            set
            {
                _fullpathfile = value;
            }
        }

        public string Appname
        {
            get
            {
                return _appname;
            }
            set
            {
                _appname = value;
            }
        }
        [XmlIgnore]
        public string Routeasciihandle
        {
            get
            {
                return _routeasciihandle;
            }
            set
            {
                _routeasciihandle = value;
            }
        }
        public string Assemblyfolder
        {
            get
            {
                return _assemblyfolder;
            }
            set
            {
                _assemblyfolder = value;
            }
        }
        public string Blockdefname
        {
            get
            {
                return _blockdefname;
            }
            set
            {
                _blockdefname = value;
            }
        }
        public double Blockdef_width
        {
            get
            {
                return _blockdef_width;
            }
            set
            {
                _blockdef_width = value;
            }
        }
        public double Blockdef_height
        {
            get
            {
                return _blockdef_height;
            }
            set
            {
                _blockdef_height = value;
            }
        }
        public string Missname
        {
            get
            {
                return _missname;
            }
            set
            {
                _missname = value;
            }
        }
        public int Routecolor
        {
            get
            {
                return _routecolor;
            }
            set
            {
                _routecolor = value;
            }
        }
        public int Photocolor
        {
            get
            {
                return _photocolor;
            }
            set
            {
                _photocolor = value;
            }
        }
        public int Imagecolor
        {
            get
            {
                return _imagecolor;
            }
            set
            {
                _imagecolor = value;
            }
        }
        public double FieldOfView
        {
            get
            {
                return _fieldOfView;
            }
            set
            {
                _fieldOfView = value;
            }
        }
        public Combodata Aspectratio
        {
            get
            {
                return _aspectratio;
            }
            set
            {
                _aspectratio = value;
            }
        }

        public double Mission_elev
        {
            get
            {
                return _mission_elev;
            }
            set
            {
                _mission_elev = value;
            }
        }
        public double Stream_overlap
        {
            get
            {
                return _stream_overlap;
            }
            set
            {
                _stream_overlap = value;
            }
        }
        public string SistIn
        {
            get
            {
                return _sistIn;
            }
            set
            {
                _sistIn = value;
            }
        }
        public string SistOut
        {
            get
            {
                return _sistOut;
            }
            set
            {
                _sistOut = value;
            }
        }
        public double Ground_img_width
        {
            get
            {
                return _ground_img_width;
            }
            set
            {
                _ground_img_width = value;
            }
        }
        public double Ground_img_height
        {
            get
            {
                return _ground_img_height;
            }
            set
            {
                _ground_img_height = value;
            }
        }
        public double Min_img_overlap
        {
            get
            {
                return _min_img_overlap;
            }
            set
            {
                _min_img_overlap = value;
            }
        }
        public double Img_overlap
        {
            get
            {
                return _img_overlap;
            }
            set
            {
                _img_overlap = value;
            }
        }
        /// <summary>
        /// Radians. Negative means no direction has been chosen, and CreateRoute then builds no
        /// sweep.
        /// </summary>
        [XmlIgnore]
        public double Direction_angle
        {
            get
            {
                return _direction_angle;
            }
            set
            {
                _direction_angle = value;
            }
        }
        /// <summary>
        /// True for a direction within π/4 of the x axis, either way: passes and footprints then
        /// run along x. False for a negative (unset) angle.
        /// </summary>
        internal bool Direction_along_x
        {
            get
            {
                // For example, 0.5 rad gives a cosine of 0.878, which is at least cos(π/4) =
                // 0.707, so the result is true. 1.2 rad gives 0.362, so it is false. π gives |−1|,
                // so it is true.
                return _direction_angle >= 0 && Math.Abs(Math.Cos(_direction_angle)) >= Math.Cos(Math.PI / 4);
            }
        }
        [XmlIgnore]
        public double Angletri
        {
            get
            {
                return _angletri;
            }
            set
            {
                _angletri = value;
            }
        }
        [XmlIgnore]
        public int Directiontri
        {
            get
            {
                return _directiontri;
            }
            set
            {
                _directiontri = value;
            }
        }
        public double Cruise_speed
        {
            get
            {
                return _cruise_speed;
            }
            set
            {
                _cruise_speed = value;
            }
        }
        public double Timelapse
        {
            get
            {
                return _timelapse;
            }
            set
            {
                _timelapse = value;
            }
        }
        [XmlIgnore]
        public CADDatoArrayMgd Surveypoly
        {
            get
            {
                return _surveypoly;
            }
            set
            {
                _surveypoly = value;
            }
        }
        [XmlIgnore]
        public IPolylineIDMgd SurveypolID
        {
            get
            {
                return _surveypolID;
            }
            set
            {
                _surveypolID = value;
            }
        }
        [XmlIgnore]
        public List<Segment> SurveySegments
        {
            get
            {
                return _surveySegments;
            }
            set
            {
                _surveySegments = value;
            }
        }
        [XmlIgnore]
        public Segment Seg_lowy
        {
            get
            {
                return _seg_lowy;
            }
            set
            {
                _seg_lowy = value;
            }
        }
        [XmlIgnore]
        public Segment Seg_lowx
        {
            get
            {
                return _seg_lowx;
            }
            set
            {
                _seg_lowx = value;
            }
        }
        /// <summary>
        /// Also exposed for XML serialization. GetBoundingBox overwrites it.
        /// </summary>
        public Point3DMgd BL
        {
            get
            {
                return _BL;
            }
            set
            {
                _BL = value;
            }
        }
        public Point3DMgd TR
        {
            get
            {
                return _TR;
            }
            set
            {
                _TR = value;
            }
        }
        [XmlIgnore]
        public CADDatoArrayMgd Routepoly
        {
            get
            {
                return _routepoly;
            }
            set
            {
                _routepoly = value;
            }
        }
        [XmlIgnore]
        public IPolylineIDMgd RoutepolID
        {
            get
            {
                return _routepolID;
            }
            set
            {
                _routepolID = value;
            }
        }
        [XmlIgnore]
        public IPolylineIDMgd Route3DpolID
        {
            get
            {
                return _route3DpolID;
            }
            set
            {
                _route3DpolID = value;
            }
        }
        [XmlIgnore]
        public CADDatoArrayMgd Drone3droutepoly
        {
            get
            {
                return _drone3droutepoly;
            }

            set
            {
                _drone3droutepoly = value;
            }
        }
        [XmlIgnore]
        public double Routelength
        {
            get
            {
                return _routelength;
            }
            set
            {
                _routelength = value;
            }
        }
        [XmlIgnore]
        public double Cruisetime
        {
            get
            {
                return _cruisetime;
            }
            set
            {
                _cruisetime = value;
            }
        }
        public Point3DMgd Inipt_direction
        {
            get
            {
                return _inipt_direction;
            }
            set
            {
                _inipt_direction = value;
            }
        }
        public Point3DMgd Endpt_direction
        {
            get
            {
                return _endpt_direction;
            }
            set
            {
                _endpt_direction = value;
            }
        }
        [XmlIgnore]
        public IEntityIDMgd Directionline
        {
            get
            {
                return _directionline;
            }
            set
            {
                _directionline = value;
            }
        }
        [XmlIgnore]
        public List<CenterData> Photocenters
        {
            get
            {
                return _photocenters;
            }
            set
            {
                _photocenters = value;
            }
        }
        [XmlIgnore]
        public List<IEntityIDMgd> PhotoBlkrefIDs
        {
            get
            {
                return _photoBlkrefIDs;
            }
            set
            {
                _photoBlkrefIDs = value;
            }
        }
        [XmlIgnore]
        public List<CenterData> Imagecenters
        {
            get
            {
                return _imagecenters;
            }
            set
            {
                _imagecenters = value;
            }
        }
        [XmlIgnore]
        public List<IEntityIDMgd> ImgBlkrefIDs
        {
            get
            {
                return _imgBlkrefIDs;
            }
            set
            {
                _imgBlkrefIDs = value;
            }
        }
        [XmlIgnore]
        public IPolylineIDMgd ImgRoutepolID
        {
            get
            {
                return _imgRoutepolID;
            }
            set
            {
                _imgRoutepolID = value;
            }
        }
        [XmlIgnore]
        public List<IEntityIDMgd> ArrowBlkrefIDs
        {
            get
            {
                return _arrowBlkrefIDs;
            }
            set
            {
                _arrowBlkrefIDs = value;
            }
        }
        public Photocamera Phcamera
        {
            get
            {
                return _phcamera;
            }

            set
            {
                _phcamera = value;
            }
        }

        public List<Polygon> Dtm
        {
            get
            {
                return _dtm;
            }

            set
            {
                _dtm = value;
            }
        }


        #endregion

        /// <summary>
        /// Takes the min and max x and y over the code-10 vertices. For points (2,5), (8,1) and
        /// (4,9), BL is (2,1) and TR is (8,9). With no vertices, BL stays at (1e7, 1e7) and TR at
        /// (−1e7, −1e7).
        /// </summary>
        public void GetBoundingBox(CADDatoArrayMgd poly, out Point3DMgd BL, out Point3DMgd TR)
        {
            BL = new Point3DMgd();
            TR = new Point3DMgd();

            CADDatoArrayMgd pts = poly.GetArray(10);
            double x_inf, x_sup, y_inf, y_sup;
            x_inf = y_inf = 10000000;
            x_sup = y_sup = -10000000;
            for (int i = 0; i < pts.GetCount(); i++)
            {
                Point3DMgd pt = pts[i].GetPunto();
                if (pt.x < x_inf)
                {
                    x_inf = pt.x;
                }
                if (pt.x > x_sup)
                {
                    x_sup = pt.x;
                }
                if (pt.y < y_inf)
                {
                    y_inf = pt.y;
                }
                if (pt.y > y_sup)
                {
                    y_sup = pt.y;
                }
            }
            BL.x = x_inf;
            BL.y = y_inf;
            TR.x = x_sup;
            TR.y = y_sup;
        }

        /// <summary>
        /// 3D straight-line distance between the first and last vertex. GetCruiseTimeInMin adds it
        /// for the trip from the route's end back to its start. A null polyline gives 0.
        /// </summary>
        public double GetSurveyIniEndDistance(CADDatoArrayMgd poly)
        {
            double dist = 0;
            if (poly != null)
            {
                Point3DMgd pt1 = new Point3DMgd();
                Point3DMgd pt2 = new Point3DMgd();
                CADDatoArrayMgd pts = poly.GetArray(10);
                if(pts.GetCount() > 0)
                {
                    pt1 = pts[0].GetPunto();
                    pt2 = pts[pts.GetCount() - 1].GetPunto();

                }
                dist = Math.Sqrt((pt2.x - pt1.x) * (pt2.x - pt1.x) + (pt2.y - pt1.y) * (pt2.y - pt1.y) + (pt2.z - pt1.z) * (pt2.z - pt1.z));
            }
            return dist;
        }

        /// <summary>
        /// Rotates the drawn polyline in place through WCS2UCS, then reads its new vertices into a
        /// fresh code-10 array. The drawing entity itself stays rotated afterwards. The result is
        /// what GetVertexes returns.
        /// </summary>
        public int ApplyRotraMat(IPolylineIDMgd survpolID, CADDatoArrayMgd surveypoly, ref CADDatoArrayMgd rotrapoly)
        {
            int result = 0;

            int ret = WCS2UCS(survpolID, surveypoly);
            IGeneralUtilsMgd gen_utils = Quatania.CADFactoryMgd.CADFactory.GetGeneralUtils();
            gen_utils.LockCurDoc(true);
            rotrapoly = new CADDatoArrayMgd();
            rotrapoly.Add(10);
            result = survpolID.GetVertexes(rotrapoly);
            gen_utils.LockCurDoc(false);

            return result;
        }

        /// <summary>
        /// Rotates the entity about the z axis by Direction_angle. The translation column of the
        /// matrix is zero, so the first vertex read here does not move the result.
        /// </summary>
        public int WCS2UCS(IPolylineIDMgd polyID, CADDatoArrayMgd datopoly)
        {
            Point3DMgd inipt_wcs = new Point3DMgd();
            CADDatoArrayMgd pts = datopoly.GetArray(10);
            if (pts.GetCount() > 0)
            {
                inipt_wcs = pts[0].GetPunto();
            }
            double[,] rotra_matrix = new double[4, 4];
            GetWCS2UCSmatrix(inipt_wcs, Direction_angle, ref rotra_matrix);
            IGeneralUtilsMgd gen_utils = Quatania.CADFactoryMgd.CADFactory.GetGeneralUtils();
            gen_utils.LockCurDoc(true);
            int result = polyID.TransformBy(rotra_matrix);
            gen_utils.LockCurDoc(false);
            return result;
        }
        /// <summary>
        /// Row-major 4×4 homogeneous matrix with a zero translation column, so it is a pure
        /// rotation about z through the origin. At angleX = π/2, the upper block maps (1,0) to
        /// (0,1), a quarter turn anticlockwise.
        /// </summary>
        public void GetWCS2UCSmatrix(Point3DMgd inipt_wcs, double angleX, ref double[,] rotra_matrix)
        {
            rotra_matrix[0, 0] = Math.Cos(angleX);
            rotra_matrix[0, 1] = -Math.Sin(angleX);
            rotra_matrix[0, 2] = 0.0;
            rotra_matrix[0, 3] = 0.0;
            rotra_matrix[1, 0] = Math.Sin(angleX);
            rotra_matrix[1, 1] = Math.Cos(angleX);
            rotra_matrix[1, 2] = 0.0;
            rotra_matrix[1, 3] = 0.0;
            rotra_matrix[2, 0] = 0.0;
            rotra_matrix[2, 1] = 0.0;
            rotra_matrix[2, 2] = 1;
            rotra_matrix[2, 3] = 0.0;
            rotra_matrix[3, 0] = 0.0;
            rotra_matrix[3, 1] = 0.0;
            rotra_matrix[3, 2] = 0.0;
            rotra_matrix[3, 3] = 1.0;
        }

        public bool CalcgroundImg_size()
        {
            bool result = true;
            return result;
        }

        private void RotateZaxis(double alfa, ref Point3DMgd pt)
        {
            Vector3D xe = new Vector3D(Math.Cos(alfa), -Math.Sin(alfa), 0);
            Vector3D ye = new Vector3D(Math.Sin(alfa), Math.Cos(alfa), 0);
            Vector3D ze = new Vector3D(0, 0, 1);
            RotateTransform3D rotra = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), alfa));
            Point3D d = new Point3D(pt.x, pt.y, pt.z);
            rotra.Transform(d);
        }
        private void Transform(double adjustBy)
        {
            double angle = adjustBy;

            RotateTransform3D rotateTransform3D = new RotateTransform3D();
            rotateTransform3D.CenterX = 0;
            rotateTransform3D.CenterY = 0;

            AxisAngleRotation3D axisAngleRotation3d = new AxisAngleRotation3D();
            axisAngleRotation3d.Axis = new Vector3D(0, 0, 1);
            axisAngleRotation3d.Angle = angle;

            rotateTransform3D.Rotation = axisAngleRotation3d;

            Transform3DGroup group = new Transform3DGroup();

            Rect3D totalBounds = new Rect3D();
        }

        /// <summary>
        /// CreateRoute
        /// </summary>
        /// <returns></returns>
        public bool CreateRoute()
        {
            // Builds an axis-aligned serpentine over the bounding box rather than the polygon. It
            // needs Ground_img_width from GetGroundPhotoDims, otherwise it returns false without
            // touching anything. It erases the previously drawn route and clears Routepoly first,
            // and the new vertices are only stored, not drawn.
            bool result = false;
            //elevation info is missing
            if (Ground_img_width > 0)
            {
                DrawCad draw = new DrawCad();
                //first erase the other route
                draw.EraseEntFromDrawing(RoutepolID);
                RoutepolID = null;
                Routepoly.Clear();

                CADDatoArrayMgd datopts = new CADDatoArrayMgd();
                //WARNING: changing projection system requires changing codes
                Point3DMgd UL0 = new Point3DMgd();
                UL0.z = Mission_elev;
                Point3DMgd UL1 = new Point3DMgd();
                UL1.z = Mission_elev;
                double min_distance = 0;
                double distance_to_travel = 0;

                // Directions within π/4 of the x axis give passes along x that step up in y. The
                // others give passes along y that step right in x. Negative angles match neither
                // branch, leaving a single pass at the origin.
                if (Direction_along_x)
                {
                    UL0.x = BL.x;
                    UL0.y = BL.y;
                    UL1.x = TR.x;
                    UL1.y = BL.y;
                    distance_to_travel = BL.y;
                    min_distance = BL.y + Math.Abs(TR.y - BL.y);
                }
                else if (Direction_angle > Math.PI / 4)
                {
                    UL0.x = BL.x;
                    UL0.y = BL.y;
                    UL1.x = BL.x;
                    UL1.y = TR.y;
                    distance_to_travel = BL.x;
                    min_distance = BL.x + Math.Abs(TR.x - BL.x);
                }

                int count = -1;
                datopts.Add(count = count + 1, UL0);
                datopts.Add(count = count + 1, UL1);

                int counter = 1;
                // Distance between adjacent passes. A width of 100 and a stream overlap of 0.2
                // give 80.
                double space_track = Ground_img_width - Stream_overlap * Ground_img_width;
                // Adds passes while the next one stays inside the box. With BL.y = 0, TR.y = 250
                // and spacing 80, passes lie at y = 0, 80, 160 and 240. The pass at 320 is
                // rejected, so the route has 4 passes and 8 vertices.
                while (distance_to_travel + space_track <= min_distance)
                {
                    distance_to_travel = distance_to_travel + space_track;
                    Point3DMgd ULodd = new Point3DMgd();
                    ULodd.z = Mission_elev;
                    Point3DMgd ULeven = new Point3DMgd();
                    ULeven.z = Mission_elev;

                    if (Direction_along_x)
                    {
                        ULodd.x = BL.x;
                        ULodd.y = distance_to_travel;
                        ULeven.x = TR.x;
                        ULeven.y = distance_to_travel;
                    }
                    else if (Direction_angle > Math.PI / 4)
                    {
                        ULodd.x = distance_to_travel;
                        ULodd.y = BL.y;
                        ULeven.x = distance_to_travel;
                        ULeven.y = TR.y;
                    }
                    // The first pass runs from the low side to the high side. On counter 1 (odd)
                    // the next pass is added high-then-low, so each pass starts on the side where
                    // the previous one ended.
                    if (!(IsOdd(counter)))
                    {
                        datopts.Add(count = count + 1, ULodd);
                        datopts.Add(count = count + 1, ULeven);
                    }
                    else
                    {
                        datopts.Add(count = count + 1, ULeven);
                        datopts.Add(count = count + 1, ULodd);
                    }
                    counter++;
                }
                int num_rows = datopts.GetCount();
                Routepoly.Add(10, datopts);
                result = true;
            }
            return result;
        }
        /// <summary>
        /// CreateXData
        /// </summary>
        /// <param name="xappname"></param>
        /// <param name="layname"></param>
        /// <param name="cb_aspectratio_index"></param>
        /// <param name="cb_overlap_index"></param>
        /// <param name="xdata"></param>
        /// <returns></returns>
        public bool CreateXData(string xappname, string layname, int cb_aspectratio_index, int cb_overlap_index, ref CADDatoArrayMgd xdata)
        {
            // Values go in a fixed order, each with a numeric type code, so any reader must take
            // them back by position: names, field of view, elevation, the two combo indexes, then
            // the direction and tilt data.
            xdata = new CADDatoArrayMgd();
            xdata.Add(1001, xappname);
            xdata.Add(1003, layname);
            xdata.Add(1040, FieldOfView);
            xdata.Add(1040, Mission_elev);
            xdata.Add(1070, cb_overlap_index);
            xdata.Add(1070, cb_aspectratio_index);
            xdata.Add(1040, Direction_angle);
            xdata.Add(1040, Angletri);
            xdata.Add(1070, Directiontri);
            return true;
        }

        /// <summary>
        /// Marks a photo entity with the app and layer names and the handle of its route, so the
        /// photo can be linked back to the route.
        /// </summary>
        public bool CreatePhotoXData(string xappname, string layname, ref CADDatoArrayMgd xdata)
        {
            xdata = new CADDatoArrayMgd();
            xdata.Add(1001, xappname);
            xdata.Add(1003, layname);
            xdata.Add(1005, Routeasciihandle);
            return true;
        }
        public bool CreateRoute2(Point3DMgd pt1, Point3DMgd pt3, double lowerbound, double upperbound, bool ashorizontal)
        {
            // Starts from the sweep line pt1–pt3, moves it back until it misses the survey
            // polygon, then steps it forward one pass spacing at a time. Each position adds its
            // crossings with the polygon to the route. Point3DMgd is a reference type, so the
            // caller's pt1 and pt3 end at the last swept position, and the upperbound argument is
            // recomputed inside.
            bool result = false;
            //WARNING: changing projection system requires changing codes
            //elevation info is missing
            if (Ground_img_width > 0)
            {
                Routepoly.Clear();
                CADDatoArrayMgd datopts = new CADDatoArrayMgd();
                // Wraps the survey entity as a polyline object for the intersection queries. If
                // that gives null, the method returns false with Routepoly already cleared.
                Quatania.CDGeometryMix.IPolilinea survey_clone = (Quatania.CDGeometryMix.IPolilinea)Quatania.CDEngineeringMix.CDEngineeringFactory.allocaICDObject(SurveypolID, Quatania.CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.POLYLINE_);

                if (survey_clone != null)
                {
                    double space_track = Ground_img_width - Stream_overlap * Ground_img_width;
                    double direction_inc1 = 0;
                    double direction_inc2 = 0;

                    //find direction of growing
                    if (ashorizontal)
                    {
                        // These choose the two perpendiculars to the flight direction:
                        // direction_inc1 is where passes grow, and direction_inc2 backs away.
                        // Cos(π/4) splits mostly-horizontal directions, 45° included as in
                        // GetInitSegment, from steep ones.
                        if (Math.Cos(Direction_angle) >= Math.Cos(Math.PI / 4))
                        {
                            // If neither branch matches, both increments stay 0 and the steps go
                            // along angle 0.
                            direction_inc1 = Direction_angle + Math.PI / 2;
                            direction_inc2 = Direction_angle - Math.PI / 2;
                        }
                        else if (Math.Cos(Direction_angle) < Math.Cos(Math.PI * 3 / 4))
                        {
                            direction_inc1 = Direction_angle + Math.PI * 3 / 2;
                            direction_inc2 = Direction_angle + Math.PI / 2;
                        }

                    }
                    else
                    {
                        // Math.Sin(5π/4) is −0.707, so the two branches take directions pointing
                        // steeply up and steeply down.
                        if (Math.Sin(Direction_angle) > Math.Sin(Math.PI / 4))
                        {
                            direction_inc1 = Direction_angle + Math.PI * 3 / 2;
                            direction_inc2 = Direction_angle + Math.PI / 2;
                        }
                        else if (Math.Sin(Direction_angle) < Math.Sin(Math.PI * 5 / 4))
                        {
                            direction_inc1 = Direction_angle + Math.PI / 2;
                            direction_inc2 = Direction_angle - Math.PI / 2;
                        }
                    }

                    // The back-off loop runs while the line still crosses the polygon. It moves
                    // both ends by one spacing along direction_inc2 and flattens z to 0, so the
                    // real sweep begins just outside the survey.
                    bool acorrecting = true;
                    Point3DMgd oldpt1 = new Point3DMgd(pt1.x, pt1.y, pt1.z);
                    Point3DMgd oldpt3 = new Point3DMgd(pt3.x, pt3.y, pt3.z);

                    while (acorrecting)
                    {
                        CADDatoArrayMgd oldintersections_in = new CADDatoArrayMgd();
                        GetPolySegInters(survey_clone, oldpt1, oldpt3, ref oldintersections_in);
                        if (oldintersections_in.GetCount() > 0)
                        {
                            Point3DMgd NewPt1 = null;
                            Point3DMgd NewPt2 = null;
                            GetNextPt(oldpt1, direction_inc2, space_track, ref NewPt1);
                            GetNextPt(oldpt3, direction_inc2, space_track, ref NewPt2);
                            oldpt1.x = NewPt1.x;
                            oldpt1.y = NewPt1.y;
                            oldpt1.z = 0;
                            oldpt3.x = NewPt2.x;
                            oldpt3.y = NewPt2.y;
                            oldpt3.z = 0;
                        }
                        else
                        {
                            acorrecting = false;
                        }
                    }

                    //reinit points
                    pt1.x = oldpt1.x;
                    // Copies the backed-off position into the caller's objects, which the sweep
                    // loop then moves forward.
                    pt1.y = oldpt1.y;
                    pt1.z = oldpt1.z;
                    pt3.x = oldpt3.x;
                    pt3.y = oldpt3.y;
                    pt3.z = oldpt3.z;

                    // The sweep starts 40 units before the lower bound and runs to 4 track
                    // spacings past the bounding box's width across the direction, so the loop
                    // count alone sets the number of passes, also from a start moved back. With a
                    // width of 1000 and spacing 112, the loop runs about 13 times.
                    // Passes that miss the survey just add no points.
                    upperbound = lowerbound + Math.Abs(Math.Sin(Direction_angle)) * (TR.x - BL.x) + Math.Abs(Math.Cos(Direction_angle)) * (TR.y - BL.y);
                    double min_lowerbound = lowerbound - 40;
                    int count = -1;
                    // Crossings are added in the order the intersection call returns them,
                    // reversed on every other pass to give the back-and-forth pattern. A pass over
                    // a concave part of the polygon can add more than two points.
                    bool direction_l2r = true;
                    for (double num = min_lowerbound; num < upperbound + 4 * space_track; num += space_track)
                    {
                        //get intersections with survey
                        CADDatoArrayMgd intersections = new CADDatoArrayMgd();
                        GetPolySegInters(survey_clone, pt1, pt3, ref intersections);
                        if(direction_l2r)
                        {
                            for (int i = 0; i < intersections.GetCount(); i++)
                            {
                                datopts.Add(count = count + 1, intersections[i].GetPunto());
                            }
                            direction_l2r = false;
                        }
                        else
                        {
                            for (int i = intersections.GetCount() - 1; i >= 0; i--)
                            {
                                datopts.Add(count = count + 1, intersections[i].GetPunto());
                            }
                            direction_l2r = true;
                        }

                        Point3DMgd NewPt1 = null;
                        Point3DMgd NewPt2 = null;

                        //calculate new points
                        GetNextPt(pt1, direction_inc1, space_track, ref NewPt1);
                        GetNextPt(pt3, direction_inc1, space_track, ref NewPt2);
                        pt1.x = NewPt1.x;
                        pt1.y = NewPt1.y;
                        pt1.z = 0;
                        pt3.x = NewPt2.x;
                        pt3.y = NewPt2.y;
                        pt3.z = 0;
                    }
                    Routepoly.Add(10, datopts);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Finds the points lat_dist away from pt1 and from pt2 along the perpendicular to the line
        /// pt1–pt2. A line with equal x is shifted by +x and one with equal y by +y, and these two
        /// cases return 1. The general case returns 0. z is not set.
        /// </summary>
        public int GetNextPts(Point3DMgd pt1, Point3DMgd pt2, double lat_dist, bool ashorizontal, ref Point3DMgd nextpt1, ref Point3DMgd nextpt2)
        {
            int result = 0;
            nextpt1 = new Point3DMgd();
            nextpt2 = new Point3DMgd();
            if (pt1.x == pt2.x)
            {
                nextpt1.x = pt1.x + lat_dist;
                nextpt2.x = pt2.x + lat_dist;
                nextpt1.y = pt1.y;
                nextpt2.y = pt2.y;
                return 1;
            }
            if (pt1.y == pt2.y)
            {
                nextpt1.y = pt1.y + lat_dist;
                nextpt2.y = pt2.y + lat_dist;
                nextpt1.x = pt1.x;
                nextpt2.x = pt2.x;
                return 1;
            }
            // m1 is the slope of the perpendicular. Putting y = m1·x + c1 into the circle x² + y²
            // + Dx + Ey + F = 0 of radius lat_dist around pt1 gives (1 + m1²)x² + (2m1c1 + D +
            // Em1)x + (c1² + Ec1 + F) = 0, solved below.
            double slope = (pt2.y - pt1.y) / (pt2.x - pt1.x);
            double m1 = -1.0 / slope;
            double c1 = pt1.y - m1 * pt1.x;
            double D = -2.0 * pt1.x;
            double E = -2.0 * pt1.y;
            double F = Math.Pow(pt1.x, 2) + Math.Pow(pt1.y, 2) - Math.Pow(lat_dist, 2);
            double x1 = (-(2 * m1 * c1 + D + E * m1) + Math.Sqrt((2 * m1 * c1 + D + E * m1) * (2 * m1 * c1 + D + E * m1) - 4 * (c1 * c1 + E * c1 + F) * (1 + m1 * m1))) / (2 * (1 + m1 * m1));
            double x2truedirection = (-(2 * m1 * c1 + D + E * m1) - Math.Sqrt((2 * m1 * c1 + D + E * m1) * (2 * m1 * c1 + D + E * m1) - 4 * (c1 * c1 + E * c1 + F) * (1 + m1 * m1))) / (2 * (1 + m1 * m1));
            double y1 = m1 * x1 + c1;
            double y2 = m1 * x2truedirection + c1;
            // The two roots lie on either side of the line. The horizontal case keeps the higher
            // y, otherwise the larger x. For pt1 (0,0), pt2 (1,1) and lat_dist √2, the roots are
            // (1,−1) and (−1,1), and the horizontal case picks (−1,1).
            if (ashorizontal)
            {
                if (y1 >= y2)
                {
                    nextpt1.x = x1;
                    nextpt1.y = y1;
                }
                else
                {
                    nextpt1.x = x2truedirection;
                    nextpt1.y = y2;
                }
            }
            else
            {
                if (x1 >= x2truedirection)
                {
                    nextpt1.x = x1;
                    nextpt1.y = y1;
                }
                else
                {
                    nextpt1.x = x2truedirection;
                    nextpt1.y = y2;
                }
            }

            // Same construction around pt2, so both ends are shifted to the same side.
            m1 = -1.0 / slope;
            c1 = pt2.y - m1 * pt2.x;
            D = -2.0 * pt2.x;
            E = -2.0 * pt2.y;
            F = Math.Pow(pt2.x, 2) + Math.Pow(pt2.y, 2) - Math.Pow(lat_dist, 2);
            double x3 = (-(2 * m1 * c1 + D + E * m1) + Math.Sqrt((2 * m1 * c1 + D + E * m1) * (2 * m1 * c1 + D + E * m1) - 4 * (c1 * c1 + E * c1 + F) * (1 + m1 * m1))) / (2 * (1 + m1 * m1));
            double x4 = (-(2 * m1 * c1 + D + E * m1) - Math.Sqrt((2 * m1 * c1 + D + E * m1) * (2 * m1 * c1 + D + E * m1) - 4 * (c1 * c1 + E * c1 + F) * (1 + m1 * m1))) / (2 * (1 + m1 * m1));
            double y3 = m1 * x3 + c1;
            double y4 = m1 * x4 + c1;
            if (ashorizontal)
            {
                if (y3 >= y4)
                {
                    nextpt2.x = x3;
                    nextpt2.y = y3;
                }
                else
                {
                    nextpt2.x = x4;
                    nextpt2.y = y4;
                }
            }
            else
            {
                if (x3 >= x4)
                {
                    nextpt2.x = x3;
                    nextpt2.y = y3;
                }
                else
                {
                    nextpt2.x = x4;
                    nextpt2.y = y4;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the centre points in list order into a fresh code-10 vertex list. An empty list
        /// gives an empty route. It returns 1.
        /// </summary>
        public int CreateImgRoute(List<CenterData> centers, ref CADDatoArrayMgd imgRoute)
        {
            imgRoute = new CADDatoArrayMgd();
            CADDatoArrayMgd pntscadarr = new CADDatoArrayMgd();
            int count = -1;
            for (int i = 0; i < centers.Count(); i++)
            {
                pntscadarr.Add(count = count + 1, centers[i]._pt);
            }
            imgRoute.Add(10, pntscadarr);
            return 1;
        }

        /// <summary>
        /// Walks the drawn image route at the photo spacing and writes the route's direction at
        /// each step into the next centre's _angle. Only angles are written back, and it stops at
        /// the route's end or at the list's end. It returns 0 when the spacing is not positive or
        /// the route cannot be wrapped.
        /// </summary>
        public int SetImgCenterAngle(ref List<CenterData> imgCenters)
        {
            int result = 0;
            // A height of 60 and an overlap of 0.75 give a spacing of 15. An overlap of 1 or more
            // gives a spacing of zero or less, and nothing is done.
            double space_track = Ground_img_height - Ground_img_height * Img_overlap;
            if (space_track > 0)
            {
                Quatania.CDGeometryMix.IPolilinea drone_clone = (Quatania.CDGeometryMix.IPolilinea)Quatania.CDEngineeringMix.CDEngineeringFactory.allocaICDObject(ImgRoutepolID, Quatania.CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.POLYLINE_);
                if (drone_clone != null)
                {
                    result = 1;
                    Quatania.CADFactoryMgd.CADFactory.GetEntityUtils();
                    IGeneralUtilsMgd gen_utils2 = Quatania.CADFactoryMgd.CADFactory.GetGeneralUtils();
                    gen_utils2.LockCurDoc(true);
                    DatoMgd datoval = new DatoMgd();
                    drone_clone.getDato((int)Quatania.CDFoundationMix.ICDObjectMgd.CdMemberIds.POLY_LENGTH, datoval);
                    double poly_len = datoval.reale;
                    double delta = 0;
                    int counter = 0;
                    while (delta < poly_len && counter < imgCenters.Count())
                    {
                        CenterData centerdata = new CenterData();
                        ValueType alfa = 0;
                        drone_clone.XYdaProgsuPoli(delta, centerdata._pt, ref alfa);
                        imgCenters[counter++]._angle = (double)alfa;
                        delta += space_track;
                    }
                    gen_utils2.LockCurDoc(false);
                }
            }

            return result;
        }

        /// <summary>
        /// Treats the vertex list as closed: the last segment runs back to the first vertex. Length
        /// is measured in x/y only. Segments are appended to segs, which is not cleared and must
        /// not be null.
        /// </summary>
        public int GetRouteSegments(CADDatoArrayMgd routepoly, ref List<Segment> segs)
        {
            int result;
            CADDatoArrayMgd pts3d = routepoly.GetArray(10);
            int dd = pts3d.GetCount();
            for (int i = 0; i < pts3d.GetCount(); i++)
            {
                Point3DMgd aux = pts3d[i].GetPunto();

                Segment seg = new Segment();
                seg._num = i;
                seg._inipt = pts3d[i].GetPunto();
                if ((i + 1) == pts3d.GetCount())
                {
                    seg._endpt = pts3d[0].GetPunto();
                }
                else
                {
                    seg._endpt = pts3d[i + 1].GetPunto();
                }
                seg._length = Math.Sqrt(Math.Pow(seg._inipt.x - seg._endpt.x, 2) + Math.Pow(seg._inipt.y - seg._endpt.y, 2));
                Int32 asclockwise = 0;
                double raio = 0;
                DrawCad draw = new DrawCad();
                draw.GetAngle(seg._inipt, seg._endpt, ref seg.angle, ref raio, ref asclockwise);
                segs.Add(seg);
            }
            result = 1;
            return result;
        }

        public int GetInitSegment(ref Point3DMgd pt1, ref Point3DMgd pt3, ref double lowerbound, ref double upperbound, ref bool ashorizontal)
        {
            int result = 1;
            // The first sweep line is set 45% of the footprint width inside the lowest vertex:
            // half of 90% of the width. A width of 100 gives 45.
            double space_track = (Ground_img_width - Ground_img_width * 0.10) / 2;
            Point3DMgd paralelline_pt = new Point3DMgd();
            pt3 = new Point3DMgd();
            double own_add = 1000;

            ashorizontal = false;
            bool slopenull = false;
            lowerbound = 0;
            upperbound = 0;
            // A flight direction along x, within 1e-8, gives a horizontal line from BL.x − 1000 to
            // TR.x + 1000. Its y is 45% of the footprint width above the lowest vertex.
            if (Math.Abs(Math.Sin(Direction_angle)) <= 1e-08)
            {
                lowerbound = BL.y;
                upperbound = TR.y;
                pt1.x = Seg_lowy._endpt.x;
                pt1.y = Seg_lowy._endpt.y;
                pt1.z = Seg_lowy._endpt.z;
                pt1.y = pt1.y + space_track;
                pt1.x = BL.x - own_add;
                pt3.y = pt1.y;
                pt3.x = TR.x + own_add;
                slopenull = true;
                ashorizontal = true;
            }
            else if (Math.Abs(Math.Cos(Direction_angle)) <= 1e-08)
            {
                lowerbound = BL.x;
                upperbound = TR.x;
                pt1.x = Seg_lowx._endpt.x;
                pt1.y = Seg_lowx._endpt.y;
                pt1.z = Seg_lowx._endpt.z;
                pt1.x = pt1.x + space_track;
                pt1.y = TR.y + own_add;
                pt3.x = pt1.x;
                pt3.y = BL.y - own_add;
                slopenull = true;
            }
            else
            {
                // |cos| ≥ cos(π/4) counts as mostly horizontal, so the bounds come from y and the
                // line is tilted from the lowest-y vertex.
                if (Math.Cos(Direction_angle) >= Math.Cos(Math.PI / 4) || Math.Cos(Direction_angle) <= -Math.Cos(Math.PI / 4))
                {
                    lowerbound = BL.y;
                    upperbound = TR.y;
                    pt1.x = Seg_lowy._endpt.x;
                    pt1.y = Seg_lowy._endpt.y;
                    pt1.z = Seg_lowy._endpt.z;
                    pt1.y = pt1.y + space_track;
                    paralelline_pt.x = TR.x + own_add;
                    paralelline_pt.y = pt1.y;
                    pt3.x = paralelline_pt.x;
                    ashorizontal = true;
                }
                else
                {
                    lowerbound = BL.x;
                    upperbound = TR.x;
                    pt1.x = Seg_lowx._endpt.x;
                    pt1.y = Seg_lowx._endpt.y;
                    pt1.z = Seg_lowx._endpt.z;
                    pt1.x = pt1.x + space_track;
                    paralelline_pt.y = TR.y + own_add;
                    paralelline_pt.x = pt1.x;
                    pt3.y = paralelline_pt.y;
                }
            }
            if (!(slopenull))
            {
                if (ashorizontal)
                {
                    // curlen1 is the hypotenuse over the horizontal run, so curlen2 = run ×
                    // |tan(Angletri)|. Because curlen2 is never negative, only Directiontri
                    // decides whether the line rises or falls. Cos(Angletri) must be nonzero here.
                    double curlen1 = (paralelline_pt.x - pt1.x) / Math.Cos(Angletri);
                    double curlen2 = Math.Sqrt(curlen1 * curlen1 - (paralelline_pt.x - pt1.x) * (paralelline_pt.x - pt1.x));
                    if (Directiontri == 3 || Directiontri == 4)
                    {
                        pt3.y = paralelline_pt.y - curlen2;
                    }
                    else
                    {
                        pt3.y = paralelline_pt.y + curlen2;
                    }
                    double A = pt3.y - pt1.y;
                    double B = pt3.x - pt1.x;
                    double Cx = BL.x - own_add;
                    // Slides pt1 along the tilted line to x = BL.x − 1000. For pt1 (10,0), TR.x
                    // 100, BL.x 0 and Angletri 0.1: the run is 1090, the rise is about 109.4, and
                    // pt1 becomes about (−1000, −101.4).
                    double Cy = ((Cx * A - pt1.x * A) + pt1.y * B) / B;
                    pt1.x = Cx;
                    pt1.y = Cy;
                    return result;
                }
                else
                {
                    // Same construction across y. Sin(Angletri) must be nonzero, and the run in y
                    // gives the sideways offset in x.
                    double curlen4 = (paralelline_pt.y - pt1.y) / Math.Sin(Angletri);
                    double curlen3 = Math.Sqrt(curlen4 * curlen4 - (paralelline_pt.y - pt1.y) * (paralelline_pt.y - pt1.y));
                    if (Directiontri == 3 || Directiontri == 4)
                    {
                        pt3.x = paralelline_pt.x - curlen3;
                    }
                    else
                    {
                        pt3.x = paralelline_pt.x + curlen3;
                    }

                    double A = pt3.y - pt1.y;
                    double B = pt3.x - pt1.x;
                    double Cy = BL.y - own_add;
                    // Solves the line for x at y = BL.y − 1000, that is x = pt1.x + (Cy −
                    // pt1.y)·B/A. A must be nonzero.
                    double Cx = ((Cy * B + pt1.x * A) - pt1.y * B) / A;
                    pt1.x = Cx;
                    pt1.y = Cy;
                    return result;
                }
            }
            return result;
        }

        public static bool IsOdd(int value)
        {
            // Negative odd numbers give a remainder of −1, so they also count as odd.
            return value % 2 != 0;
        }

        /// <summary>
        /// Time to fly one photo spacing. For a height of 60, an overlap of 0.8 and a speed of 6,
        /// this is 12 / 6 = 2. A speed of zero or less gives 0.
        /// </summary>
        public double GetTimelapse(double dronespeed)
        {
            double timelapse = 0;
            if (dronespeed > 0)
            {
                timelapse = (Ground_img_height - Ground_img_height * Img_overlap) / dronespeed;
            }
            return timelapse;
        }

        public bool GetImageOverlap(out double imgOverlap)
        {
            // Reverses GetTimelapse. The distance flown between shots is speed × time. For a
            // height of 60, a speed of 6 and a time of 2, that is 12, so the overlap is 0.8, which
            // passes the 0.6 minimum. Img_overlap is stored even when the check fails.
            double img_elev_speed = Cruise_speed * Timelapse;
            Img_overlap = (Ground_img_height - img_elev_speed) / Ground_img_height;
            imgOverlap = this.Img_overlap;
            bool result = true;
            if (Img_overlap < Min_img_overlap)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Photocenters is replaced before any check, so a failed call leaves it empty. Centres are
        /// placed from the start of the route at every spacing while still short of its length. A
        /// length of 100 with spacing 30 gives centres at 0, 30, 60 and 90, and photocounter ends
        /// at 4. z is set to 0.
        /// </summary>
        public int GetPhotoCenters(ref int photocounter)
        {
            int result = 0;
            Photocenters = new List<CenterData>();

            double space_track = Ground_img_height - Ground_img_height * Img_overlap;
            if (space_track > 0 && RoutepolID != null)
            {
                double poly_len = 0;
                Quatania.CDGeometryMix.IPolilinea polyroute_clone = (Quatania.CDGeometryMix.IPolilinea)Quatania.CDEngineeringMix.CDEngineeringFactory.allocaICDObject(RoutepolID, Quatania.CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.POLYLINE_);
                if (polyroute_clone != null)
                {
                    result = 1;
                    Quatania.CADFactoryMgd.CADFactory.GetEntityUtils();
                    IGeneralUtilsMgd gen_utils = Quatania.CADFactoryMgd.CADFactory.GetGeneralUtils();
                    gen_utils.LockCurDoc(true);
                    DatoMgd datoval = new DatoMgd();
                    polyroute_clone.getDato((int)Quatania.CDFoundationMix.ICDObjectMgd.CdMemberIds.POLY_LENGTH, datoval);
                    poly_len = datoval.reale;
                    double delta = 0;
                    photocounter = 0;
                    while (delta < poly_len)
                    {
                        CenterData centerdata = new CenterData();
                        ValueType alfa = 0;
                        polyroute_clone.XYdaProgsuPoli(delta, centerdata._pt, ref alfa);
                        centerdata._angle = (double)alfa;
                        centerdata._pt.z = 0;
                        centerdata._num = photocounter++;
                        Photocenters.Add(centerdata);
                        delta += space_track;
                    }
                    gen_utils.LockCurDoc(false);
                }
            }

            return result;
        }
        /// <summary>
        /// Reads the length as a data member of the wrapped polyline. On a null id or a failed wrap
        /// it returns false and the length stays 0.
        /// </summary>
        public bool GetPolyLen(IPolylineIDMgd routepoli, out double polylen)
        {
            bool result = false;
            polylen = 0;
            if (routepoli != null)
            {
                Quatania.CDGeometryMix.IPolilinea polyclone = (Quatania.CDGeometryMix.IPolilinea)
                    Quatania.CDEngineeringMix.CDEngineeringFactory.allocaICDObject(routepoli, Quatania.CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.POLYLINE_);
                if (polyclone != null)
                {
                    DatoMgd datoval = new DatoMgd();
                    polyclone.getDato((int)Quatania.CDFoundationMix.ICDObjectMgd.CdMemberIds.POLY_LENGTH, datoval);
                    polylen = datoval.reale;
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// The area item is requested only for the two listed graphical types. The value is read
        /// only when GetDato returns nonzero, and that return code is passed back.
        /// </summary>
        public int GetPolyArea(IPolylineIDMgd survpoli, out double area)
        {
            int result = 0;
            area = 0;
            if (survpoli != null)
            {
                CADDatoArrayMgd areainfo = new CADDatoArrayMgd();
                if (survpoli.GetGraphicalType() == 10022)
                {
                    areainfo.Add(43);
                }
                else if (survpoli.GetGraphicalType() == 10023)
                {
                    areainfo.Add(43);
                }
                result = survpoli.GetDato(areainfo);
                if (result != 0)
                {
                    area = areainfo[0].GetDouble();
                }
            }
            return result;
        }

        /// <summary>
        /// A null polyline returns 0 and leaves dataInters unchanged. CreateRoute2 looks at the
        /// number of points added, not at this return value.
        /// </summary>
        public int GetPolySegInters(Quatania.CDGeometryMix.IPolilinea survpoli, Point3DMgd pt1, Point3DMgd pt2, ref CADDatoArrayMgd dataInters)
        {
            int result = 0;

            if (survpoli != null)
            {
                result = survpoli.InterSegPolilinea(dataInters, pt1, pt2);
            }
            return result;
        }

        /// <summary>
        /// Builds closed-polygon segments and keeps the ones whose end point has the lowest y and
        /// the lowest x. The comparison is strict, so the first segment found wins a tie. When the
        /// array is empty, it returns 0 and leaves every output untouched.
        /// </summary>
        public int GetPolySegments(CADDatoArrayMgd surveypoly, ref List<Segment> segs, ref Segment lowypt_seg, ref Segment lowxpt_seg)
        {
            int result = 0;

            if (surveypoly.GetCount() > 0)
            {

                result = 1;
                double lowy = 100000000;
                double lowx = 100000000;

                CADDatoArrayMgd pts = surveypoly.GetArray(10);
                for (int idx = 0; idx < pts.GetCount(); idx++)
                {
                    Segment seg = new Segment();
                    seg._num = idx;
                    seg._inipt = pts[idx].GetPunto();
                    if ((idx + 1) == pts.GetCount())
                    {
                        seg._endpt = pts[0].GetPunto();
                    }
                    else
                    {
                        seg._endpt = pts[idx + 1].GetPunto();
                    }
                    segs.Add(seg);

                    //get_lower_points
                    if (seg._endpt.y < lowy)
                    {
                        lowy = seg._endpt.y;
                        lowypt_seg = seg;
                    }
                    if (seg._endpt.x < lowx)
                    {
                        lowx = seg._endpt.x;
                        lowxpt_seg = seg;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// FieldOfView is in degrees and treated as the diagonal angle. The ground diagonal is 2 ×
        /// elevation × tan(half-angle), split by the w:h ratio. For 90° at an elevation of 100 with
        /// 4:3, the diagonal is 200, so the height is 200 / (5/3) = 120 and the width is 160.
        /// Nothing is computed unless both inputs are positive.
        /// </summary>
        public bool GetGroundPhotoDims()
        {
            bool result = false;
            if (FieldOfView > 0 && Mission_elev > 0)
            {
                double fov_rad = FieldOfView * Math.PI / 180 / 2;
                double diagonal1_size = Mission_elev / Math.Cos(fov_rad);
                double electrical_signal_size = 2.0 * (diagonal1_size * Math.Sin(fov_rad));
                Ground_img_height = Math.Sqrt(Math.Pow(electrical_signal_size, 2.0) / (1.0 + Math.Pow(Aspectratio._w, 2.0) / Math.Pow(Aspectratio._h, 2.0)));
                Ground_img_width = Aspectratio._w / Aspectratio._h * Ground_img_height;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Needs a drawn route. It reverses the stored vertices and replaces the drawn polyline's
        /// vertices with them. The photo centres are reversed only when photo blocks exist. Their
        /// blocks are erased with the layer unlocked, and the layer is locked again when the unlock
        /// call reported true.
        /// </summary>
        public bool InvertRoute(string layer)
        {
            bool result = false;
            if (RoutepolID != null)
            {
                CADDatoArrayMgd adata_route2 = Routepoly.GetArray(10);
                CADDatoArrayMgd newpts_datarr = new CADDatoArrayMgd();
                int count = -1;
                for (int i = adata_route2.GetCount() - 1; i >= 0; i--)
                {
                    Point3DMgd newpt3d = adata_route2[i].GetPunto();
                    newpts_datarr.Add(count = count + 1, newpt3d);
                }
                Routepoly.Clear();
                Routepoly.Add(10, newpts_datarr);
                CADDatoArrayMgd cadarr2 = new CADDatoArrayMgd();
                cadarr2.Add(10);
                RoutepolID.GetVertexes(cadarr2);
                CADDatoArrayMgd auxcad = new CADDatoArrayMgd();
                int intresult = cadarr2.GetArray(10).GetCount();
                for (int i = 0; i < intresult; i++)
                {
                    RoutepolID.EraseVertex(i);
                }
                RoutepolID.SetVertexes(Routepoly);

                if ((PhotoBlkrefIDs.Count()) > 0)
                {
                    List<CenterData> newphotocenters = new List<CenterData>();
                    count = -1;
                    for (int i = Photocenters.Count() - 1; i >= 0; i--)
                    {
                        CenterData auxcenter = Photocenters[i];
                        newphotocenters.Add(auxcenter);
                    }

                    Photocenters.Clear();

                    ILayerIDMgd lid = null;
                    bool locked = false;
                    string layname = layer;
                    DrawCad drawdummy = new DrawCad();
                    bool setstate = drawdummy.SetlayerLock(ref lid, layname, locked);
                    drawdummy.EraseEntitiesFromDrawing(PhotoBlkrefIDs);
                    if (setstate == true)
                    {
                        locked = true;
                        drawdummy.SetlayerLock(ref lid, layname, locked);
                    }

                    for (int i = 0; i < newphotocenters.Count(); i++)
                    {
                        CenterData auxcenter = newphotocenters[i];
                        Photocenters.Add(auxcenter);
                    }
                }
                result = true;
            }

            return result;
        }

        public void UpdateRoutePolyLen(IEntityIDMgd routepolyId)
        {
            double value = 0;
            // The length is taken from RoutepolID. If it cannot be read, Routelength becomes 0.
            GetPolyLen(RoutepolID, out value);
            Routelength = value;
        }

        public string GetCruiseTimeInMin()
        {
            string cruisetimeinmin = "0.0";
            if (Cruise_speed > 0)
            {
                if (Routelength > 0)
                {
                    // Total path is the route, plus the straight return from its end to its start,
                    // plus climbing to and descending from the mission elevation.
                    double fulltotallen = (Routelength + GetSurveyIniEndDistance(Routepoly) + (Mission_elev * 2));
                    Cruisetime = fulltotallen / Cruise_speed;
                    // Treats Cruisetime as seconds and formats it as minutes and seconds, not
                    // decimal minutes. 754 s gives "12.34", and 62 s gives "1.2" because seconds
                    // are not zero-padded.
                    int cruisetimeminInt = (int)Math.Truncate((Cruisetime / 60));
                    int cruisetimeminseconds = (int)(Cruisetime % 60);
                    cruisetimeinmin = cruisetimeminInt.ToString() + "." + cruisetimeminseconds.ToString();
                }
            }
            return cruisetimeinmin;
        }

        /// <summary>
        /// calculate legs of legtime_sec seconds each
        /// </summary>
        /// <param name="drone3drouteID"></param>
        /// <param name="polylen"></param>
        /// <param name="legs"></param>
        /// <param name="legtime_sec"></param>
        /// <returns></returns>
        public bool GetLegs(IPolylineIDMgd drone3drouteID, double polylen, ref List<CADDatoArrayMgd> legs, double legtime_sec)
        {
            // Leg spacing is speed × leg time, so a speed of 5 and 60 s give 300. A non-null 3D
            // route id means sampling that route and splitting Drone3droutepoly. Otherwise the
            // code uses RoutepolID and Routepoly. Marks sit at 300, 600, 900 and so on while below
            // polylen. legs is appended to, not cleared.
            bool result = false;
            int calcmethodisgood = 0;

            double spacebetmodels = Cruise_speed * (double)legtime_sec;

            if (drone3drouteID != null)
            {
                calcmethodisgood = 1;
            }
            List<CenterData> legpositions = new List<CenterData>();
            Quatania.CDGeometryMix.IPolilinea drone_clone = null;
            if (calcmethodisgood == 1)
            {
                drone_clone = (Quatania.CDGeometryMix.IPolilinea)Quatania.CDEngineeringMix.CDEngineeringFactory.allocaICDObject(drone3drouteID, Quatania.CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.POLYLINE_);
            }
            else
            {
                drone_clone = (Quatania.CDGeometryMix.IPolilinea)Quatania.CDEngineeringMix.CDEngineeringFactory.allocaICDObject(RoutepolID, Quatania.CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.POLYLINE_);
            }
            if (drone_clone != null)
            {
                double counter = spacebetmodels;
                int legcounter = 0;
                while (counter < polylen)
                {
                    CenterData centerdata = new CenterData();
                    ValueType alfa = calcmethodisgood;
                    drone_clone.XYdaProgsuPoli(counter, centerdata._pt, ref alfa);
                    centerdata._angle = (double)alfa;
                    centerdata._num = legcounter++;
                    legpositions.Add(centerdata);

                    counter = counter + spacebetmodels;
                }
            }

            //save routes in legs of n secs.
            CADDatoArrayMgd origpolyfence = new CADDatoArrayMgd();
            if (calcmethodisgood == 1)
            {
                origpolyfence = Drone3droutepoly.GetArray(10);
            }
            else if (calcmethodisgood == 0)
            {
                origpolyfence = Routepoly.GetArray(10);
            }
            // the positions were sampled on the drawn route: move them to the heights of the vertex list
            Point3DMgd firstpos = new Point3DMgd();
            ValueType alfa0 = calcmethodisgood;
            // For example, if the vertex list starts at z 120 and the sampled route starts at z
            // 20, every sampled position is raised by 100.
            drone_clone?.XYdaProgsuPoli(0, firstpos, ref alfa0);
            if (origpolyfence.GetCount() > 0)
                legpositions.ForEach(c => c._pt.z += origpolyfence[0].GetPunto().z - firstpos.z);

            //divide drone route in legs based on leg time distances
            double nextlegpos = spacebetmodels;
            List<Point3DMgd> currentleg_datarr_aux = new List<Point3DMgd>();

            Point3DMgd pt1 = new Point3DMgd();
            Point3DMgd pt2 = new Point3DMgd();

            int i = 0;
            double realonlinecounter = 0;
            int centerpos = 0;
            while (i < origpolyfence.GetCount())
            {
                pt1 = origpolyfence[i].GetPunto();
                // The last vertex has no successor, so it is appended and the scan ends.
                if ((i + 1) > (origpolyfence.GetCount() - 1))
                {
                    currentleg_datarr_aux.Add(pt1);
                    i++;
                    break;
                }
                else
                {
                    pt2 = origpolyfence[i + 1].GetPunto();
                }

                realonlinecounter = realonlinecounter + Math.Sqrt(Math.Pow((pt2.x - pt1.x), 2) + Math.Pow((pt2.y - pt1.y), 2) + Math.Pow((pt2.z - pt1.z), 2));
                // When the cumulative 3D length passes leg marks, the point sampled on the route
                // for each mark is inserted after the current vertex. Leg boundaries then
                // fall at exact distances. centerpos must not run past legpositions, which holds
                // as long as polylen matches the length of this vertex list.
                if (realonlinecounter > nextlegpos)
                {
                    currentleg_datarr_aux.Add(pt1);
                    while (realonlinecounter > nextlegpos)
                    {
                        currentleg_datarr_aux.Add(legpositions[centerpos]._pt);
                        nextlegpos += spacebetmodels;
                        centerpos++;
                    }
                    i++; //i = i+1;
                }
                else
                {
                    currentleg_datarr_aux.Add(pt1);
                    i++; //i = i+1;
                }
            }

            // Each GetLeg call moves i forward past the points it took, so the loop ends once the
            // last point has closed a leg.
            i = 0;
            while (i < currentleg_datarr_aux.Count())
            {
                CADDatoArrayMgd curLeg = null;
                GetLeg(ref i, currentleg_datarr_aux, spacebetmodels, ref curLeg);
                legs.Add(curLeg);
            }

            result = true;

            return result;
        }

        /// <summary>
        /// Adds the 3D length of each step from index onward. With points every 100 and a space_leg
        /// of 300, the leg takes points 0 to 3 and index stays at 3, which opens the next leg.
        /// Reaching the list's last point ends the leg and moves index past the end.
        /// </summary>
        public void GetLeg(ref int index, List<Point3DMgd> leg_pnts, double space_leg, ref CADDatoArrayMgd curLeg)
        {
            int count = -1;
            Point3DMgd pt3d = new Point3DMgd();
            Point3DMgd pt3d0 = new Point3DMgd();
            curLeg = new CADDatoArrayMgd();
            CADDatoArrayMgd curLeg_pnts = new CADDatoArrayMgd();

            double realonline = 0;
            while (realonline < space_leg + 1e-03)
            {
                pt3d = leg_pnts[index];
                if ((index + 1) > (leg_pnts.Count() - 1))
                {
                    curLeg_pnts.Add(count = count + 1, pt3d);
                    index = index + 1;
                    break;
                }
                else
                {
                    pt3d0 = leg_pnts[index + 1];
                }

                realonline = realonline + Math.Sqrt(Math.Pow((pt3d0.x - pt3d.x), 2) + Math.Pow((pt3d0.y - pt3d.y), 2) + Math.Pow((pt3d0.z - pt3d.z), 2));
                // The vertex that crosses the leg length (by more than the millimetre the heights
                // are truncated to) is added but the index is not advanced. That point therefore
                // closes this leg and also opens the next one, so legs join without a gap.
                if (realonline > space_leg + 1e-03)
                {
                    curLeg_pnts.Add(count = count + 1, pt3d);
                    // a leg closing on its first point takes the next one too, so the index moves on
                    if (count == 0)
                        curLeg_pnts.Add(count = count + 1, leg_pnts[index = index + 1]);
                    break;
                }
                index = index + 1;
                curLeg_pnts.Add(count = count + 1, pt3d);
            }

            curLeg.Add(10, curLeg_pnts);
        }

        /// <summary>
        /// Pixel pitch is sensor width over image width. With the elevation in metres and camera
        /// sizes in millimetres, the ×1000 and ÷10 give centimetres per pixel. For 100 m, a focal
        /// length of 10, a sensor of 10 and 5000 px, this is (100000 − 10) × 0.002 / 10 / 10 ≈ 2.0.
        /// Any non-positive input gives 0.
        /// </summary>
        public double calcGSD(double elev, Photocamera camera)
        {
            double gsd = 0;
            if (elev > 0 && camera.Focallenght > 0 && camera.Imgwidth > 0 && camera.Sensorwidth > 0)
            {
                double pixelsensorsize = camera.Sensorwidth / camera.Imgwidth;
                gsd = ((elev * 1000) - camera.Focallenght) * pixelsensorsize / camera.Focallenght;
                gsd = gsd / 10;
            }
            return gsd;
        }

        /// <summary>
        /// Inverts calcGSD but leaves out the focal-length subtraction. For a GSD of 2, a focal
        /// length of 10, 5000 px and a sensor of 10, it gives 2 × 10 × 5000 / 1000 = 100. A sensor
        /// width of zero gives 0.
        /// </summary>
        private double calcElev(double gsd)
        {
            double elev = 0;
            if (Phcamera.Sensorwidth > 0)
            {
                elev = (gsd * Phcamera.Focallenght * Phcamera.Imgwidth) / (Phcamera.Sensorwidth * 100);
            }
            return elev;
        }

        public bool Pol2DOnmodel(IPolylineIDMgd routeID, string dtmlayer, string filtername, CADDatoArrayMgd fence, int model, ref CADDatoArrayMgd route3dpts)
        {
            route3dpts = new CADDatoArrayMgd();
            // Drapes the route over the ground model on the given layer and filter. It is true
            // only when the engine call returns 1. route3dpts is always a fresh array.
            return Quatania.CDEngineeringMix.CDEngineeringFactory.PolyOnModel(routeID, fence, dtmlayer, filtername, model, route3dpts) == 1 ? true : false;
        }

        /// <summary>
        /// Builds two point lists from draped ground points. The drone list keeps the height
        /// relative to the first point: z = elev + (ground_i − ground_0). The drawing list uses the
        /// absolute height elev + ground_i. For ground 50, 58, 45 and elev 100, the drone list gets
        /// 100, 108, 95 and the drawing list 150, 158, 145.
        /// </summary>
        public bool calcElevOnGroundModel(CADDatoArrayMgd groundpts, double elev, ref CADDatoArrayMgd draw_route3dpts, ref CADDatoArrayMgd drone_route3dpts)
        {
            bool result = false;
            if (groundpts != null)
            {
                draw_route3dpts = new CADDatoArrayMgd();
                drone_route3dpts = new CADDatoArrayMgd();
                CADDatoArrayMgd xyz_route = new CADDatoArrayMgd();
                CADDatoArrayMgd xyz_draw_route = new CADDatoArrayMgd();

                double firstpt = 0;
                for (int i = 0; i < groundpts.GetCount(); i++)
                {
                    Point3DMgd pt = new Point3DMgd();
                    pt.x = groundpts[i].GetPunto().x;
                    pt.y = groundpts[i].GetPunto().y;
                    if (i == 0)
                    {
                        pt.z = elev;
                        firstpt = groundpts[i].GetPunto().z;
                    }
                    else
                    {
                        double newelev = firstpt - groundpts[i].GetPunto().z;
                        pt.z = elev - newelev;
                        // Truncates toward zero at three decimals, to the millimetre if units are
                        // metres. The first drone point is left as elev.
                        pt.z = Math.Truncate(pt.z * 1000) / 1000;
                    }
                    xyz_route.Add(i, pt);
                    Point3DMgd pt2 = new Point3DMgd(pt.x, pt.y, elev + groundpts[i].GetPunto().z);
                    pt2.z = Math.Truncate(pt2.z * 1000) / 1000;
                    xyz_draw_route.Add(i, pt2);
                }
                drone_route3dpts.Add(10, xyz_route);
                draw_route3dpts.Add(10, xyz_draw_route);
                if (drone_route3dpts.GetCount() > 0)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Same computation as calcElevOnGroundModel, but it also writes each point's coordinates
        /// and heights as one CSV row.
        /// </summary>
        public bool calcElevOnGroundModel2(CADDatoArrayMgd groundpts, double elev, ref CADDatoArrayMgd draw_route3dpts, ref CADDatoArrayMgd drone_route3dpts)
        {
            StringBuilder sb = new StringBuilder();
            string header = "latitude y,longitude x,drone_alt(m),ground_z,draw_drone_z";
            sb.AppendLine(header);

            bool result = false;
            if (groundpts != null)
            {
                draw_route3dpts = new CADDatoArrayMgd();
                drone_route3dpts = new CADDatoArrayMgd();
                CADDatoArrayMgd xyz_route = new CADDatoArrayMgd();
                CADDatoArrayMgd xyz_draw_route = new CADDatoArrayMgd();

                double firstpt = 0;
                for (int i = 0; i < groundpts.GetCount(); i++)
                {
                    Point3DMgd pt = new Point3DMgd();
                    pt.x = groundpts[i].GetPunto().x;
                    pt.y = groundpts[i].GetPunto().y;
                    if (i == 0)
                    {
                        pt.z = elev;
                        firstpt = groundpts[i].GetPunto().z;
                    }
                    else
                    {
                        double newelev = firstpt - groundpts[i].GetPunto().z;
                        pt.z = elev - newelev;
                        pt.z = Math.Truncate(pt.z * 1000) / 1000;
                    }
                    xyz_route.Add(i, pt);
                    Point3DMgd pt2 = new Point3DMgd(pt.x, pt.y, elev + groundpts[i].GetPunto().z);
                    pt2.z = Math.Truncate(pt2.z * 1000) / 1000;
                    xyz_draw_route.Add(i, pt2);

                    // The first column gets y and the second x, matching the header's
                    // latitude-then-longitude order.
                    string xval = pt.y.ToString();
                    string yval = pt.x.ToString();
                    string dalt = pt.z.ToString();
                    string ground = groundpts[i].GetPunto().z.ToString();
                    string draw = pt2.z.ToString();
                    var newLine = string.Format("{0},{1},{2},{3},{4}", xval, yval, dalt, ground, draw);
                    sb.AppendLine(newLine);
                }
                drone_route3dpts.Add(10, xyz_route);
                draw_route3dpts.Add(10, xyz_draw_route);
                if (drone_route3dpts.GetCount() > 0)
                {
                    result = true;
                }
                // The file is overwritten on every call with a non-null input and lives in the
                // user's temporary folder.
                System.IO.File.WriteAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "3droute.csv"), sb.ToString());
            }
            return result;
        }
    }

}
