using Quatania.CDChartControl;
using System;
using System.Collections.Generic;

namespace Quatania.CDStyle
{
    /// <summary>
    /// Payload attached to a tree node to locate the procedure, series, set and point it
    /// represents; all strings default to empty, never null, unless set so.
    /// </summary>
    public class TreeNodeTagData
    {
        #region private members
        string _type = "";
        string _procName = "";
        private List<TreeNodeTagData> _serieTags = new List<TreeNodeTagData>();
        private string _serieName = "";
        private string _code = "";
        private string _setName = "";
        #endregion

        #region public members
        //type potrà essere a valore: proc/serieStructure    (se !=null è per forza serieStructure)
        //                            serie (se type è != null serie è per forza nulla)
        //                            point

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        //puntatore alla procedura corrente, per ricercare informazioni in essa relative
        public string ProcName
        {
            get { return _procName; }
            set { _procName = value; }
        }
        //lista delle serie che ci stanno sotto al nodo proceduraEN
        public List<TreeNodeTagData> SerieTags
        {
            get { return _serieTags; }
            set { _serieTags = value; }
        }

        public string SerieName
        {
            get { return _serieName; }
            set { _serieName = value; }
        }

        //codice del punto selezionato nell'albero
        //utile per trovare quel punto nella serie
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        //nome del set corrente, utile per trovare quel punto nella serie
        public string SetName
        {
            get { return _setName; }
            set { _setName = value; }
        }

        #endregion
        public TreeNodeTagData()
        { }
        /// <summary>
        /// Note the argument order: code precedes setName here.
        /// </summary>
        public TreeNodeTagData(string type, string procName, string serieName, string code, string setName)
        {
            _type = type;
            _procName = procName;
            _serieName = serieName;
            _setName = setName;
            _code = code;
        }
    }
}
