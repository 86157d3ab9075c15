using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;

namespace RailDataImport
{
    /// <summary>
    /// Comando: importa nel disegno i punti del rilievo del carrello (file CSV).
    /// </summary>
    public static class RailDataImportCommand
    {
        public static void Start(int activationType)
        {
            IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("RailDataImport.dll");
            if (diz == null)
                return;

            if (!CDProjectManager.IsCDInizializzato())
                return;

            ImportMgr mgr = new ImportMgr();
            mgr.Manage();
        }
    }
}
