/*
 * Serializable pair of doubles written as XML elements, with default, value and copy constructors
 * for creating or duplicating a pair.
 */
using System;
using Quatania.ProjectManager;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;
using Quatania.CADInterfaceMgd;
using System.Xml.Serialization;
using System.Xml;


namespace MissionMgr
{
    [Serializable]
    public class Combodata
    {
        [XmlElement]
        public double _w ;
        [XmlElement]
        public double _h ;
        public Combodata()
        {
            _w = 0;
            _h = 0;
        }
        public Combodata(double w, double h)
        {
            _w = w;
            _h = h;
        }
        /// <summary>
        /// Copies both values from prev; passing null throws NullReferenceException.
        /// </summary>
        public Combodata(Combodata prev)
        {
            _w = prev._w;
            _h = prev._h;
        }

    }
}
