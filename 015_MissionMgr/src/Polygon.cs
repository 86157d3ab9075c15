/*
 * One face as a fixed four-entry 3D point array, plus its section name, which starts empty.
 */
using System;
using System.Xml.Serialization;
using Quatania.GenericDatoMgd;
using Quatania.ProjectManager;
using System.Windows.Forms;

namespace MissionMgr
{
    [Serializable]
    public class Polygon
    {
        public Point3DMgd[]  _face3d = new Point3DMgd[4];
        public string _lay = "";  // 区画名
    }
}
