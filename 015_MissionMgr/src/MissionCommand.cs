/*
 * Opens the drone survey mission window. After the dictionary and initialization checks, it builds
 * a MissionDataMgr on the application folder, shows MissionForm modally and disposes of the form
 * afterwards.
 */
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;

namespace MissionMgr
{
    /// <summary>
    /// Comando: apre la finestra della missione di rilievo con drone.
    /// </summary>
    public static class MissionCommand
    {
        public static void Start(int activationType)
        {
            IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("MissionMgr.dll");
            if (diz == null)
                return;

            if (!CDProjectManager.IsCDInizializzato())
                return;

            // Trailing separators are trimmed, so the folder path has none at the end.
            string cartella = CDProjectManager.Utils().GetCDPath().TrimEnd('\\', '/');
            MissionDataMgr data = new MissionDataMgr(MissionForm.BLOCCO, 2, 2, cartella, MissionForm.APPNAME, "Missione 1");
            using (MissionForm f = new MissionForm(diz, data))
                f.ShowDialog();
        }
    }
}
