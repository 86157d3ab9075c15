/*
 * Loads the tutorial catalogue and opens the player on it, with texts translated through the
 * cdplayer.exe dictionary. A zero from ReadVideoData shows a warning and ends without opening a
 * window.
 */
using System;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CdPlayer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("cdplayer.exe");
            VideoData vd = new VideoData();
            if (vd.ReadVideoData() == 0)
            {
                MessageBox.Show(diz.TrMsg("Impossibile leggere il catalogo dei tutorial."), "CDPlayer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Application.Run(new FormPlayer(vd, diz));
        }
    }
}
