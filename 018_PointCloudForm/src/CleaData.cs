using System.Collections;
using System.Collections.Generic;
using Quatania.CDEngineeringMix.Profilo;
using Quatania.CDEngineeringMix.Tracciato;

namespace PointCloudForm
{
    /// <summary>
    /// dati in input del calcolo della sagoma: tracciato, profilo, sezione tipo, banda e colori
    /// </summary>
    public class CleaData
    {
        public ITracciato _tracciato = null;
        public CDProfilo _profile = null;
        /// <summary>
        /// vertici della sezione tipo (Point3DMgd: x dall'asse, y dalla quota del profilo)
        /// </summary>
        public ArrayList _secpolylist = null;
        /// <summary>
        /// bulge dei vertici della sezione tipo (double)
        /// </summary>
        public ArrayList _secpolyBulges = null;
        /// <summary>
        /// ampiezza della banda di ricerca e passo delle stazioni [m]
        /// </summary>
        public double _band = 1.0;
        /// <summary>
        /// nome del modello, usato nei nomi dei file delle sezioni 3d
        /// </summary>
        public string _modelName = "";
        /// <summary>
        /// fasce di distanza dalla sezione tipo e loro colori
        /// </summary>
        public List<ColorData> _colors = new List<ColorData>( );
        /// <summary>
        /// true: i punti prendono il colore della nuvola invece di quello della fascia
        /// </summary>
        public bool PointsColor { get; set; }
    }
}
