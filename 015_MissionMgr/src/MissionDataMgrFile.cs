using System;
using System.IO;
using System.Xml.Serialization;
using Quatania.GenericDatoMgd;

namespace MissionMgr
{
    public partial class MissionDataMgr
    {
        /// <summary>
        /// Punto a distanza dist da pt lungo la direzione angle (radianti); la quota resta quella di pt.
        /// </summary>
        public void GetNextPt(Point3DMgd pt, double angle, double dist, ref Point3DMgd nextpt)
        {
            nextpt = new Point3DMgd(pt.x + dist * Math.Cos(angle), pt.y + dist * Math.Sin(angle), pt.z);
        }

        /// <summary>
        /// Salva la missione come XML.
        /// </summary>
        public void SaveMission(string fullpathfile)
        {
            using (StreamWriter sw = new StreamWriter(fullpathfile))
                new XmlSerializer(typeof(MissionDataMgr)).Serialize(sw, this);
            Fullpathfile = fullpathfile;
        }

        /// <summary>
        /// Legge una missione salvata con SaveMission.
        /// </summary>
        public static MissionDataMgr LoadMission(string fullpathfile)
        {
            MissionDataMgr data;
            using (StreamReader sr = new StreamReader(fullpathfile))
                data = (MissionDataMgr)new XmlSerializer(typeof(MissionDataMgr)).Deserialize(sr);
            data.Fullpathfile = fullpathfile;
            return data;
        }
    }
}
