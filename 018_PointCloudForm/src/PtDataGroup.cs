using System.Collections;

namespace PointCloudForm
{
    /// <summary>
    /// i punti (DrawPt) della sezione di una stazione
    /// </summary>
    public class PtDataGroup
    {
        public double Chainage { get; set; }
        public ArrayList PtList { get; set; }

        public PtDataGroup( double chainage, ArrayList ptList )
        {
            Chainage = chainage;
            PtList = ptList;
        }
    }
}
