using Quatania.CDEngineeringMix.Norma;
using Quatania.CDFoundationMix;
using Quatania.ProjectManager;
using Quatania.Normative.Imposta;

namespace Quatania.Normative
{
	/// <summary>
	/// Wraps FormImpostaNormative: builds it for a road or railway code type, shows it modally and
	/// keeps the code it ends with.
	/// </summary>
	public class ImpostaNormative 
	{
		INormaMgd _normaRet = null;
		FormImpostaNormative _fin;

		/// <summary>
		/// factory di norme stradali.
		/// Non richiede di specificare la norma specifica, ma crea la finestra di dialogo
		/// per la scelta della norma.
		/// </summary>
		public static void ImpostaNormativeStradaliFactory()
		{
            if (!CDProjectManager.IsCDInizializzato()) return;
            ImpostaNormative imposta = new ImpostaNormative(TIPONORMA.NORMA_GENERIC_STRADA);

			imposta.ShowDialog();
        }
        /// <summary>
        /// factory di norme ferroviarie.
        /// Non richiede di specificare la norma specifica, ma crea la finestra di dialogo
        /// per la scelta della norma.
        /// </summary>
        public static void ImpostaNormativeFerroviarieFactory()
        {
            if (!CDProjectManager.IsCDInizializzato()) return;
            ImpostaNormative imposta = new ImpostaNormative(TIPONORMA.NORMA_GENERIC_INVALIDO);

            imposta.ShowDialog();
        }

        /// <summary>
        /// factory di norme strada/ferrovia
        /// Richiede di specificare la norma specifica, e crea la finestra di dialogo
        /// per la scelta delle sue parti (varianti e simili)
        /// </summary>
        /// <param name="norma"></param>
        /// <returns></returns>
		public static System.Windows.Forms.DialogResult ImpostaNormativaFactory(ref INormaMgd norma)
        {
            // When the host application is not initialised, no dialog is shown and the call counts
            // as cancelled.
            if (!CDProjectManager.IsCDInizializzato()) return System.Windows.Forms.DialogResult.Cancel;
			System.Windows.Forms.DialogResult res = System.Windows.Forms.DialogResult.Cancel;
			ImpostaNormative imposta = null;

            if (!norma.isValido())
            {
                System.Windows.Forms.MessageBox.Show(@"Norma non valida!");
                // Returns None rather than Cancel, so callers can tell an invalid input code apart
                // from a user cancel.
                return System.Windows.Forms.DialogResult.None;
            }

			// The dialog edits a copy, so the caller's norma is left unchanged unless the user
			// confirms with OK.
			INormaMgd norma1 = (INormaMgd)norma.getCopia();

			//Normative strade
			if (norma1.isA((int)TIPONORMA.NORMA_GENERIC_STRADA) == 1)
			{
				imposta = new ImpostaNormative(TIPONORMA.NORMA_GENERIC_STRADA, norma1);
			}
			//Normative ferroviarie
			else if (norma1.isA((int)TIPONORMA.NORMA_GENERIC_INVALIDO) == 1)
			{
                imposta = new ImpostaNormative(TIPONORMA.NORMA_GENERIC_INVALIDO, norma1);
			}


			res = imposta.ShowDialog();
			if (res == System.Windows.Forms.DialogResult.OK )
			{
				// The caller gets its own copy before the dialog's code is released by liberaPtr,
				// so releasing does not touch the returned value.
				norma = (INormaMgd)imposta._normaRet.getCopia();
				imposta._normaRet.liberaPtr();
			}

			return res;
		}

		private ImpostaNormative(TIPONORMA tipoNorma)
		{
            _fin = new FormImpostaNormative(tipoNorma);
		}

		private ImpostaNormative(TIPONORMA tipoNorma, INormaMgd norma)
		{
			_fin = new FormImpostaNormative(tipoNorma, norma);
		}

		public System.Windows.Forms.DialogResult ShowDialog()
		{
			System.Windows.Forms.DialogResult ret=_fin.ShowDialog();
			// NormaAttiva is read whatever the dialog result is; only the OK path in
			// ImpostaNormativaFactory uses it.
			_normaRet = _fin.NormaAttiva;

			return ret;
		}
	}
}
