/*
 * Entry point of the sight-distance checks: if the project is initialized, it asks the CAD for an
 * alignment, shows VerificheTracciatoForm on it as a modal dialog and then releases the alignment.
 */
using System.Windows.Forms;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDProjectManagerMgd;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;

namespace Quatania.VerificheTracciato
{
    public class VerificheTracciatoCommand
    {
        // CAD_ACTIONFULL prende il tracciato attivo se c'è, altrimenti lo chiede
        public static void Start(int activationType)
        {
            if (!CDProjectManager.IsCDInizializzato()) return;
            IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("VerificheTracciatoApp.dll");
            int flag = 0x0001;
            // Bit 0x0002 is added only for the CAD_ACTIONFULL activation; every other activation
            // type passes 0x0001 alone.
            if (activationType == (int)CADActivationInfo.ActivationTypes.CAD_ACTIONFULL)
                flag += 0x0002;
            ITracciato tracciato = ITracciatoFactoryMgd.getFactory(0).selezionaTracciato(diz.TrMsg("Seleziona tracciato: "), flag, 1);
            if (tracciato == null) return;
            using (VerificheTracciatoForm form = new VerificheTracciatoForm(tracciato))
                form.ShowDialog();
            // Runs only after the form is closed and disposed; the early returns, with no project
            // or no alignment, never reach it.
            tracciato.liberaPtr();
        }
    }
}
