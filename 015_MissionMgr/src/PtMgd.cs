using System.Runtime.InteropServices;

namespace MissionMgr
{
    /// <summary>
    /// Punto passato alle librerie di conversione cartografica (tre double, in ingresso e in uscita).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PtMgd
    {
        public double val_X;
        public double val_Y;
        public double val_Z;
    }
}
