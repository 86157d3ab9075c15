/*
 * Shows the styles of an ICDLabels_Observable table in a grid and acts on them. Cell edits are
 * saved through the table's Salva, the buttons create, delete or draw the selected styles, and the
 * table's Modificato event refreshes the grid. A hidden "record" column maps each row to its style
 * object, which the edit handlers and the selection read. A null alignment id makes the first
 * labelling ask the user for one, and that id is then kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix;
using Quatania.CDFoundationMix;
using Quatania.CDLabels;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;

namespace Quatania.CDLabelsAPP
{
    /// <summary>
    /// The labels manager: the label styles in a grid (edited in place, new, delete, each saved as
    /// its file in the styles folder) and the labelling of the alignment with the chosen styles.
    /// The dialog's size is kept in &lt;CD&gt;CDLabels\CDLabelsApp_Form.xml.
    /// </summary>
    public class CDLabelsApp_Form : Form
    {
        private readonly ICDLabels_Observable stili;
        private readonly CDLabelsFactory factory;
        private readonly string prodotto;
        private readonly string cartella;
        private IEntityIDMgd idTracciato;
        private readonly IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("CDLabelsAPP.dll");
        private readonly CDGridControl griglia;
        private readonly CDLabelsDialogSettings settings = new CDLabelsDialogSettings("CDLabelsApp_Form");

        public CDLabelsApp_Form(ref ICDLabels_Observable stili, ref CDLabelsFactory factory, string prodotto, int ambiente, string cdpath, ref IEntityIDMgd idTracciato)
        {
            this.stili = stili;
            this.factory = factory;
            this.prodotto = prodotto;
            this.idTracciato = idTracciato;
            cartella = cdpath + "CDLabels";
            Text = prodotto + " - " + diz.TrMsg("Stili etichette");
            Size = new System.Drawing.Size(640, 300);
            StartPosition = FormStartPosition.CenterScreen;

            griglia = new CDGridControl(stili, 0) { Name = "griglia", Dock = DockStyle.Fill };
            griglia.DataGridView1.AllowUserToAddRows = false;
            griglia.DataGridView1.Columns.Add(new DataGridViewColumn(new CellaRecord()) { Name = "record", Visible = false });
            string nomePrima = "";
            // Runs at the start of every edit, whatever the column, so CellEndEdit can compare the
            // saved style's name with the one it had before.
            griglia.DataGridView1.CellBeginEdit += (s, e) => nomePrima = ((CDStileEtichette)griglia.DataGridView1["record", e.RowIndex].Value).Nome;
            griglia.DataGridView1.CellEndEdit += (s, e) =>
            {
                CDStileEtichette stile = (CDStileEtichette)griglia.DataGridView1["record", e.RowIndex].Value;
                // un nome rifiutato torna quello di prima, come le altre modifiche rifiutate
                if (!Salva(stile) && stile.Nome != nomePrima)
                    griglia.DataGridView1[e.ColumnIndex, e.RowIndex].Value = nomePrima;
            };
            // Salva of a new style and Remove both raise Modificato, so the grid is rebuilt after
            // Nuovo and after each deleted style.
            stili.Modificato += (s, e) => Ricarica();

            // Right-to-left flow puts the first button added at the right edge: Chiudi, then
            // Etichetta tracciato, Elimina and Nuovo going left.
            FlowLayoutPanel pulsanti = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button chiudi = Pulsante(pulsanti, "buttonChiudi", "Chiudi", null);
            chiudi.DialogResult = DialogResult.Cancel;
            CancelButton = chiudi;
            Pulsante(pulsanti, "buttonEtichetta", "Etichetta tracciato", Etichetta);
            Pulsante(pulsanti, "buttonElimina", "Elimina", Elimina);
            Pulsante(pulsanti, "buttonNuovo", "Nuovo", Nuovo);
            // The filled grid is added before the docked button strip, so the strip takes its
            // bottom band first and the grid fills the rest.
            Controls.Add(griglia);
            Controls.Add(pulsanti);

            // The saved size replaces the default 640x300 only when the size file exists; the grid
            // is filled here, once the form loads.
            Load += (s, e) =>
            {
                string f = Path.Combine(cartella, settings.ShortFileName);
                if (File.Exists(f))
                    using (StreamReader r = new StreamReader(f))
                        Size = ((CDLabelsDialogSettings)new XmlSerializer(typeof(CDLabelsDialogSettings)).Deserialize(r)).DialogSize;
                Ricarica();
            };
            // The current size is written back on every close, and a write error is swallowed so
            // that closing never fails on it.
            FormClosing += (s, e) =>
            {
                settings.DialogSize = Size;
                try { settings.writeSettings(cartella); }
                catch (Exception) { }
            };
        }

        private Button Pulsante(Control pannello, string nome, string testo, Action azione)
        {
            Button b = new Button { Name = nome, Text = diz.TrMsg(testo), AutoSize = true };
            if (azione != null)
                b.Click += (s, e) => azione();
            pannello.Controls.Add(b);
            return b;
        }

        private void Ricarica()
        {
            griglia.aggiorna();
            CommonUtils.espandiColonne_CDGridControl(griglia);
        }

        /// <summary>
        /// A nonzero result from the table's Salva means the style was saved; otherwise a stop
        /// message names the style and false is returned.
        /// </summary>
        private bool Salva(IDatiRecord stile)
        {
            if (stili.Salva(stile) != 0)
                return true;
            MessageBox.Show(diz.TrMsg("Impossibile salvare lo stile") + " " + stile.getDescrizioneRecord(), prodotto, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return false;
        }

        // gli stili delle righe selezionate
        private List<CDStileEtichette> Selezionati()
        {
            List<DataGridViewRow> righe = new List<DataGridViewRow>();
            CommonUtils.getSelectedRows(griglia.DataGridView1, ref righe);
            List<CDStileEtichette> sel = new List<CDStileEtichette>();
            foreach (DataGridViewRow r in righe)
                sel.Add((CDStileEtichette)r.Cells["record"].Value);
            return sel;
        }

        /// <summary>
        /// Names the new style with the translated "Stile" and the lowest number that no row's
        /// description already has, compared without case. With rows "Stile 1" and "STILE 2", i
        /// ends at 3.
        /// </summary>
        private void Nuovo()
        {
            CDStileEtichette stile = (CDStileEtichette)factory.AllocaICDObject((int)ICDObjectMgd.CdInterfaceTypes.CD_IINTF_STILE_ETICHETTE);
            List<string> nomi = new List<string>();
            foreach (IDatiRecord r in griglia.ArrayRows)
                nomi.Add(r.getDescrizioneRecord().ToUpperInvariant());
            int i = 1;
            while (nomi.Contains((diz.TrMsg("Stile") + " " + i).ToUpperInvariant()))
                i++;
            stile.Nome = diz.TrMsg("Stile") + " " + i;
            // Saving a new style adds it and raises Modificato, so the grid already holds its row
            // when the style is passed to reimpostaObjCorrente.
            Salva(stile);
            CommonUtils.reimpostaObjCorrente(griglia, stile);
        }

        private void Elimina()
        {
            // The selection is copied before deleting because each Remove raises Modificato and
            // rebuilds the grid; nothing happens without a selection or a Yes.
            List<CDStileEtichette> sel = Selezionati();
            if (sel.Count == 0 || MessageBox.Show(diz.TrMsg("Eliminare gli stili selezionati?"), prodotto, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            foreach (CDStileEtichette s in sel)
                stili.Remove(s);
        }

        // disegna le etichette degli stili scelti lungo il tracciato; senza tracciato lo fa scegliere
        private void Etichetta()
        {
            List<CDStileEtichette> sel = Selezionati();
            if (sel.Count == 0)
            {
                MessageBox.Show(diz.TrMsg("Selezionare uno stile."), prodotto, MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            if (idTracciato == null)
            {
                // The CAD main window is enabled only while the user picks the alignment and is
                // disabled again afterwards; a picked id stays in idTracciato for later runs.
                CommonUtils._EnableMainWindow(true);
                CommonUtils._SetActiveMainWindow();
                idTracciato = CDSelector.SelICDObject((int)coreClass.CD_CLS_TRACCIATO, diz.TrMsg("Selezionare TRACCIATO"), new Point3DMgd(), out ICDObjectMgd obj);
                CommonUtils._EnableMainWindow(false);
                if (idTracciato == null)
                {
                    MessageBox.Show(diz.TrMsg("Per utilizzare questo comando e' necessario attivare un tracciato."), prodotto, MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
            }
            // Adds up what each style's Etichetta returns: styles giving 12 and 5 print 17 on the
            // CAD prompt.
            int n = 0;
            foreach (CDStileEtichette s in sel)
                n += s.Etichetta(idTracciato);
            CADFactory.GetGeneralUtils().Prompt(n + " " + diz.TrMsg("etichette disegnate.") + "\n");
        }

        // la cella della colonna "record": l'oggetto della riga
        private class CellaRecord : DataGridViewTextBoxCell
        {
            protected override object GetValue(int rowIndex)
            {
                // Looks up the row's object in the owning CDGridControl's ArrayRows; a negative
                // index or one past the end of that list gives null.
                IList righe = ((CDGridControl)DataGridView.Parent).ArrayRows;
                return rowIndex >= 0 && rowIndex < righe.Count ? righe[rowIndex] : null;
            }
        }
    }
}
