/*
 * Camera parameters for photo work: focal length and sensor width and height as doubles, and image
 * pixel width and height as ints, each behind a plain get/set property with no checks.
 */
using System;
using Quatania.GenericDatoMgd;
using Quatania.ProjectManager;
using System.Windows.Forms;
using System.Drawing.Imaging;
using ExifLib;

using System.Xml;
using System.Xml.Serialization;


namespace MissionMgr
{
    [Serializable]
    public class Photocamera
    {
        /// <summary>
        /// XmlSerializer only handles public members, so XML output comes from the properties
        /// below, while [Serializable] covers these private fields for binary formatting.
        /// </summary>
        [XmlElement]
        private double _focallenght;   // 焦点距離
        [XmlElement]
        private double _sensorwidth;    // センサー横幅
        [XmlElement]
        private double _sensorheight;   // センサー高さ
        [XmlElement]
        private int _imgwidth;          // 写真画素　横幅
        [XmlElement]
        private int _imgheight;         // 写真画素　高さ

        // プロパテイ　設定　と　表示
        public double Focallenght
        {
            set { _focallenght = value; }
            get { return _focallenght; }
        }
        public double Sensorwidth
        {
            set { _sensorwidth = value; }
            get { return _sensorwidth; }
        }
        public double Sensorheight
        {
            set { _sensorheight = value; }
            get { return _sensorheight; }
        }
        /// <summary>
        /// Pixel sizes are ints and sensor sizes are doubles; zero or negative values are accepted.
        /// </summary>
        public int Imgwidth
        {
            set { _imgwidth = value; }
            get { return _imgwidth; }
        }
        public int Imgheight
        {
            set { _imgheight = value; }
            get { return _imgheight; }
        }  
    }
}
