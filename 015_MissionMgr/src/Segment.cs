/*
 * Generated segment line data: start and end points, their distance and angle, and an array index.
 */
using Quatania.GenericDatoMgd ;
using Quatania.ProjectManager ;

namespace MissionMgr
{
    /// <summary>
    /// セグメント線　生成データ
    /// </summary>
    public class Segment : object 
	{

        public Point3DMgd _inipt    = new Point3DMgd () ;  // 始点 
        public Point3DMgd _endpt    = new Point3DMgd () ;  // 終点 
        public double     _length    = 0.0 ;     // 座標値の距離
        public double     angle      = 0.0 ;     // 座標値の角度
        /// <summary>
        /// Starts at -1, while the index in CenterData starts at 0.
        /// </summary>
        public int        _num      = -1 ;       // 配列番号

    }
}
