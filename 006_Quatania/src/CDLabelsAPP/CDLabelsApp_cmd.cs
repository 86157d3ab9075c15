/*
 * Runs a labelling command: `run` checks that the project is initialised, makes sure the styles
 * folder exists under the CD path, asks the user to select an object when environment 2 is active,
 * then hands off to `runApp`. `runApp` loads the styles, shows the labels form modally and always
 * releases the label resources at the end. Failures are reported in message boxes rather than
 * thrown to the caller.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;
using Quatania.CDFoundationMix;
using Quatania.CDEngineeringMix;
using Quatania.ProjectManager;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.CDLabelsAPP
{
    public static class CDLabelsApp_cmd
    {
        private static void runApp(string cdpath, string prodotto, int ambienteAttivo, IEntityIDMgd idTracciato)
        {
            IDizionarioMgd dizionario = IDizionarioFactoryMgd.getFactory().getDizionario("CDLabelsAPP.dll");
            CDLabels.CDLabelsFactory factory = new CDLabels.CDLabelsFactory();
            CDLabels.ICDLabels_Observable stili = null;
            try
            {
                // Styles must load before the form is built, because the form receives them by
                // reference. If loading fails, resources are released and the command stops.
                stili = CDLabels.CDLabelsUtils.getStili();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                CDLabels.CDLabelsUtils.liberaRisorse();
                return;
            }

            try
            {
                // The styles, factory and selected id are passed by reference. The form could
                // therefore replace these variables, and that would affect what the cleanup below
                // sees.
                CDLabelsApp_Form form = new CDLabelsApp_Form(ref stili, ref factory, prodotto, ambienteAttivo, cdpath, ref idTracciato);
                // `ShowDialog` blocks until the form is closed, so cleanup runs only after the
                // user is done.
                form.ShowDialog();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
			//Operazioni di pulizia
			try
			{
				// Cleanup runs whether or not the form threw. Any exception raised here is
				// swallowed so that the command still ends quietly.
				CDLabels.CDLabelsUtils.liberaRisorse();
			}
			catch (Exception)
			{
			}
        }

        public static void run()
        {
            string cdpath;
            string prodotto = "Civil Design";
            // Nothing is done, and no message is shown, when the project is not initialised.
            if (CDProjectManager.IsCDInizializzato() == false) { return; }
            cdpath = CDProjectManager.Utils().GetCDPath();
            // The subfolder name is appended directly to `cdpath`, so `cdpath` must already end
            // with a separator for this to give a subfolder.
            string supportiPath = cdpath + "CDLabels";
            string stiliPath = cdpath + "CDLabels\\Styles";

            //controllo che esistano le directory dichiarate dalle stringhe precedenti
            IDizionarioMgd d = IDizionarioFactoryMgd.getFactory().getDizionario("CDLabelsAPP.dll");

            // This shared sentence is added to both folder-creation error messages. Failing to
            // create a folder is only reported: execution continues.
            string testoDebugForSti = d.TrMsg("E' possibile proseguire, ma non sara' possibile salvare gli stili creati.");

            if (Directory.Exists(supportiPath) == false)
            {
                try
                {
                    // Creating the deeper `Styles` path also creates the missing `CDLabels` parent
                    // in one call.
                    Directory.CreateDirectory(stiliPath);                    
                }
                catch
                {
                    MessageBox.Show(d.TrMsg("La cartella contenente i file di supporto non e' stata trovata.")
                                + "\n" + d.TrMsg("Impossibile creare la cartella:")
                                + "\n" + supportiPath  + "\n" + testoDebugForSti
                                ,prodotto, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            else if (Directory.Exists(stiliPath) == false)
            {
                try
                {
                    Directory.CreateDirectory(stiliPath);  
                }
                catch
                {
                    MessageBox.Show(d.TrMsg("La cartella contenente i file di stile non e' stata trovata.")
                                + "\n" + d.TrMsg("Impossibile creare la cartella:")
                                + "\n" + stiliPath
                                + "\n" + testoDebugForSti
                                , prodotto, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            //prendere il tracciato attivo
            IEntityIDMgd idTracciato = null;
            int ambienteAttivo = CDProjectManager.Utils().GetAmbienteAttivo();

            // Only environment 2 needs an object selected with filter 5001. A null id means
            // nothing was selected, and the command ends.
            if (ambienteAttivo == 2)
            {
                IPoint3DMgd pt = new Point3DMgd();
                ICDObjectMgd Obj = null;
                idTracciato = CDSelector.SelICDObject(5001, d.TrMsg("Selezionare TRACCIATO"), pt, out Obj);
                if (idTracciato == null)
                {
                    MessageBox.Show(d.TrMsg("Per utilizzare questo comando e' necessario attivare un tracciato."), prodotto, MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
            }

            //Operazioni di inizializzazione
            if (ambienteAttivo == 2 || ambienteAttivo == 4)
                runApp(cdpath, prodotto, ambienteAttivo, idTracciato);
            else
                MessageBox.Show(d.TrMsg("Per utilizzare questo comando e' necessario attivare un tracciato o un profilo."), prodotto, MessageBoxButtons.OK, MessageBoxIcon.None);
        }
    }
}
