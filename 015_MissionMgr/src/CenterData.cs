/*
 * Plain data for one generated center: a point, an angle between start and end, and an array
 * index, with new-point and zero defaults.
 */
using System.Xml.Serialization;
using Quatania.GenericDatoMgd ;
using Quatania.ProjectManager ;

namespace MissionMgr
{
    /// <summary>
    /// Centerの生成データ　セントラルデータ
    /// </summary>
    public class CenterData : object 
	{
        public Point3DMgd _pt = new Point3DMgd ();

        public double _angle        = 0.0 ;     // 始点と終点の角度
        public int    _num          = 0 ;       // 配列番号
		
	}

}
