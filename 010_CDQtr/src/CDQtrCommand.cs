/*
 * Runs the dimensioning command for a tracciato the user selects. QtrManager loads the dimension
 * styles, and FormQtr lets the user choose one. Only on OK is the tracciato dimensioned with that
 * style and its data written back onto it.
 */
using System.Windows.Forms;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDProjectManagerMgd;
using Quatania.CDTranslatorMgd;

namespace CDQtr
{
    /// <summary>
    /// Comando CDQTR: quota il tracciato scelto con lo stile impostato nella finestra.
    /// </summary>
    public class CDQtrCommand
    {
        public static void Start(int activationType)
        {
            // The dictionary is fetched before the initialization check, and an uninitialized
            // environment ends the command without any message.
            IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("cdqtr.dll");
            if (!Quatania.ProjectManager.CDProjectManager.IsCDInizializzato()) return;

            // CAD_ACTIONFULL prende il tracciato attivo, se c'è, senza chiederlo
            int flag = activationType == (int)CADActivationInfo.ActivationTypes.CAD_ACTIONFULL ? 0x0003 : 0x0001;
            ITracciato trac = ITracciatoFactoryMgd.getFactory(0).selezionaTracciato(diz.TrMsg("Seleziona tracciato: "), flag, 1);
            if (trac == null) return;

            QtrManager qtman = new QtrManager();
            // Init returning 0 means there are no dimension styles or the Default style is
            // missing, so the form is never shown.
            if (qtman.Init() == 0)
                MessageBox.Show(diz.TrMsg("Non ci sono stili di quotatura o manca lo stile Default"), "CIVIL Design");
            else
            {
                FormQtr form = new FormQtr(diz, qtman, trac);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Dimensioning runs before DatiSuTracciato, and only on OK, so cancelling
                    // leaves the tracciato untouched.
                    qtman.QuotaTracciato(trac, form.GetDimStyle());
                    qtman.DatiSuTracciato(true, trac);
                }
            }
            // trac is non-null here, so it is released whichever branch ran, including when Init
            // failed.
            trac.liberaPtr();
        }
    }
}
