/*
 * Holds a route's settings as public fields: two combo indices, two layer names, _fov, _elev,
 * angles, a direction, and an ASCII handle. The value -1 marks the indices and _direction_angle as
 * unset.
 */
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace MissionMgr {
    public class RouteXdata {
        public int _cb_ratio_index = -1;
        public int _cb_overlap_index = -1;
        public string _layer = "";
        public string _dtmlayer = "";
        public double _fov;
        public double _elev;
        public double _angletri;
        public int _directiontri;
        public string _routeasciihandle = "";
        public double _direction_angle = -1;

        public RouteXdata() { }

    }
}
