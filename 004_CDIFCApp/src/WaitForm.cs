/*
 * Runs an IFC export on a BackgroundWorker that starts when this borderless progress form is
 * shown. The worker goes through nine categories in a fixed order: 3D objects, alignments,
 * networks, sewers, culverts, DTM, points, 2D polylines and 3D polylines. It hands each element
 * marked for export to CDIFCApp.unmanagedAddElementToIFCModel together with the shared settings.
 * The upper bar tracks the categories and the lower bar tracks elements within the current
 * category. Label and bar updates from the worker thread go through Invoke. When the worker
 * finishes, the model is written to the file and freed, and the result is then shown to the user.
 */
using Quatania.CDBIM_Objects;
using Quatania.CDTranslatorMgd;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CDIFCApp
{
    public partial class WaitForm : Form
    {
        IDizionarioMgd diz;
        IFCManagerMgd ifcMgd;
        string file = "";
        /// <summary>
        /// The struct is a value type, so this field is the form's own copy; the changes made
        /// during export stay here and do not reach the caller.
        /// </summary>
        Settings settings;

        /// <summary>
        /// diz must be assigned before traduciStringhe, which uses it to translate the caption and
        /// the button text set by InitializeComponent.
        /// </summary>
        public WaitForm(IDizionarioMgd _diz, IFCManagerMgd _ifcMgd, string _file, Settings _settings)
        {
            InitializeComponent();
            diz = _diz;
            ifcMgd = _ifcMgd;
            file = _file;
            traduciStringhe();
            settings = _settings;
            label1.Text = "";
            label2.Text = "";
        }

        /// <summary>
        /// Each UI string is passed through the dictionary, which replaces the designer text with
        /// its translation.
        /// </summary>
        private void traduciStringhe()
        {
            this.Text = diz.TrMsg(this.Text);
            b_cancel.Text = diz.TrMsg(b_cancel.Text);
        }

        /// <summary>
        /// Runs on the worker thread, so every label and upper-bar update goes through an Invoke
        /// helper. Each category resets the lower bar with ReportProgress(0), advances the category
        /// count and refreshes the upper bar. Cancellation is checked only after an element's
        /// native call returns, so a cancel takes effect between elements, never in the middle of
        /// one.
        /// </summary>
        private void m_Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // index for calculating percentage progress bar for macro-elements
            int c_macroElements = 0;
            int tot_macroElements = ifcMgd.GetMacroElementNumber();

            // index for calculating percentage progress bar for sub-elements
            int c_subElements = 1;
            // The total counts only elements to export, matching the elements that increment the
            // counter below. For example, with a total of 4 the reports are 25, 50, 75 and 100.
            int tot_subElements = ifcMgd.GetSubElementNumberToExport(MACRO_ELEMENT.OBJ3D);

            // Starting at 0 shows 0% until the first category is done; with a total of 9
            // categories, finishing two shows 2/9*100 = 22%.
            SetMacroElementBarPercentage(c_macroElements, tot_macroElements);
            SetLabelText(label1, diz.TrMsg("Esportazione Oggetti 3D..."));

            // objects 3D
            foreach (OBJ3D_Single_Element el in ifcMgd.OBJ3D_Elements)
            {
                if (el.IsToExport)
                {
                    SetLabelText(label2, diz.TrMsg("Oggetto 3D: ") + CdObjectsManager.GetObjectName(el.ObjType));
                    CDIFCApp.unmanagedAddElementToIFCModel((int)el.ElementType, el.Handle, settings);
                    // The counter starts at 1 and grows after each report, so the last exported
                    // element reports 100%.
                    double percentage = ((double)c_subElements / (double)tot_subElements) * 100;
                    m_Worker.ReportProgress((int)percentage);
                    if (m_Worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    c_subElements++;
                }
            }

            // alignments
            m_Worker.ReportProgress(0);
            c_macroElements++;
            c_subElements = 1;
            // The counter and total are reset here, so each category's percentages are independent
            // of the previous one.
            tot_subElements = ifcMgd.GetSubElementNumberToExport(MACRO_ELEMENT.ALIGNMENT);
            SetMacroElementBarPercentage(c_macroElements, tot_macroElements);
            SetLabelText(label1, diz.TrMsg("Esportazione tracciati..."));

            foreach (ALIGNMENT_Single_Element el in ifcMgd.ALIGNMENT_elements)
            {
                if (el.IsToExport)
                {
                    SetLabelText(label2, diz.TrMsg("Tracciato: ") + el.Nome);
                    CDIFCApp.unmanagedAddElementToIFCModel((int)el.ElementType, el.Handle, settings);
                    double percentage = ((double)c_subElements / (double)tot_subElements) * 100;
                    m_Worker.ReportProgress((int)percentage);
                    if (m_Worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    c_subElements++;
                }
            }

            // networks
            m_Worker.ReportProgress(0);
            c_macroElements++;
            c_subElements = 1;
            tot_subElements = ifcMgd.GetSubElementNumberToExport(MACRO_ELEMENT.NET);
            SetMacroElementBarPercentage(c_macroElements, tot_macroElements);
            SetLabelText(label1, diz.TrMsg("Esportazione reti tecnologiche..."));

            // Each list is one network. The first element to export adds the network itself by
            // name, and each element is then added by the ASCII handle of its entity ID.
            // unmanagedFinalizeIFCModel runs after every list, including a list where nothing was
            // exported.
            foreach (var list in ifcMgd.GetRetiTecnologiche())
            {
                bool firstIstance = true;
                foreach (NET_Single_Element el in list)
                {
                    if (el.IsToExport)
                    {
                        if (firstIstance)
                        {
                            // The network name replaces the category header in the upper label
                            // while that network is exported.
                            SetLabelText(label1, diz.TrMsg("Rete: ") + el.NomeRete);
                            CDIFCApp.unmanagedAddElementToIFCModel((int)IFCELEMENT_TYPE.NET, el.NomeRete, settings);
                            firstIstance = false;
                        }
                        Quatania.CADInterfaceMgd.IEntityIDMgd en = el.EntID;
                        int type = (int)el.ElementType;
                        string handle = "";
                        // The handle string is filled through the ref parameter, and it is this
                        // string, not a stored Handle property, that identifies the element to the
                        // native call.
                        en.GetAsciiHandle(ref handle);
                        SetLabelText(label2, diz.TrMsg("Oggetto 3D: ") + CdObjectsManager.GetObjectName(el.ObjType));
                        CDIFCApp.unmanagedAddElementToIFCModel(type, handle, settings);
                        double percentage = ((double)c_subElements / (double)tot_subElements) * 100;
                        m_Worker.ReportProgress((int)percentage);
                        if (m_Worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        c_subElements++;
                    }
                }
                // This closes the current network before the next list begins, so the add calls
                // for one network never interleave with another's.
                CDIFCApp.unmanagedFinalizeIFCModel((int)IFCELEMENT_TYPE.NET);
                firstIstance = true;
            }

            // sewers
            m_Worker.ReportProgress(0);
            c_macroElements++;
            c_subElements = 1;
            tot_subElements = ifcMgd.GetSubElementNumberToExport(MACRO_ELEMENT.SEWER);
            SetMacroElementBarPercentage(c_macroElements, tot_macroElements);
            SetLabelText(label1, diz.TrMsg("Esportazione reti a pelo libero..."));

            // The sewer lists follow the same per-network pattern, using IFCELEMENT_TYPE.SEWER for
            // the network entry and for the finalize call.
            foreach (var list in ifcMgd.GetRetiSewer())
            {
                bool firstIstance = true;
                foreach (SEWER_Single_Element el in list)
                {
                    if (el.IsToExport)
                    {
                        if (firstIstance)
                        {
                            SetLabelText(label1, diz.TrMsg("Rete: ") + el.NomeRete);
                            CDIFCApp.unmanagedAddElementToIFCModel((int)IFCELEMENT_TYPE.SEWER, el.NomeRete, settings);
                            firstIstance = false;
                        }
                        Quatania.CADInterfaceMgd.IEntityIDMgd en = el.EntID;
                        int type = (int)el.ElementType;
                        string handle = "";
                        en.GetAsciiHandle(ref handle);
                        SetLabelText(label2, diz.TrMsg("Oggetto 3D: ") + CdObjectsManager.GetObjectName(el.ObjType));
                        CDIFCApp.unmanagedAddElementToIFCModel(type, handle, settings);
                        double percentage = ((double)c_subElements / (double)tot_subElements) * 100;
                        m_Worker.ReportProgress((int)percentage);
                        if (m_Worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        c_subElements++;
                    }
                }
                CDIFCApp.unmanagedFinalizeIFCModel((int)IFCELEMENT_TYPE.SEWER);
                firstIstance = true;
            }

            // culverts
            m_Worker.ReportProgress(0);
            c_macroElements++;
            c_subElements = 1;
            tot_subElements = ifcMgd.GetSubElementNumberToExport(MACRO_ELEMENT.CULVERT);
            SetMacroElementBarPercentage(c_macroElements, tot_macroElements);
            SetLabelText(label1, diz.TrMsg("Esportazione tombini idraulici..."));

            foreach (CULVERT_Single_Element el in ifcMgd.CULVERT_Elements)
            {
                if (el.IsToExport)
                {
                    SetLabelText(label2, diz.TrMsg("Tombino idraulico: ") + el.Nome);
                    CDIFCApp.unmanagedAddElementToIFCModel((int)el.ElementType, el.Handle, settings);
                    double percentage = ((double)c_subElements / (double)tot_subElements) * 100;
                    m_Worker.ReportProgress((int)percentage);
                    if (m_Worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    c_subElements++;
                }
            }

            // dtm
            m_Worker.ReportProgress(0);
            c_macroElements++;
            c_subElements = 1;
            tot_subElements = ifcMgd.GetSubElementNumberToExport(MACRO_ELEMENT.DTM);
            SetMacroElementBarPercentage(c_macroElements, tot_macroElements);
            SetLabelText(label1, diz.TrMsg("Esportazione DTM..."));

            foreach (DTM_Single_Element el in ifcMgd.DTM_Elements)
            {
                if (el.IsToExport)
                {
                    SetLabelText(label2, diz.TrMsg("Layer: ") + el.Layer);
                    // DTM elements are identified to the native call by their layer name instead
                    // of a handle.
                    CDIFCApp.unmanagedAddElementToIFCModel((int)el.ElementType, el.Layer, settings);
                    double percentage = ((double)c_subElements / (double)tot_subElements) * 100;
                    m_Worker.ReportProgress((int)percentage);
                    if (m_Worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    c_subElements++;
                }
            }

            // points
            m_Worker.ReportProgress(0);
            c_macroElements++;
            c_subElements = 1;
            tot_subElements = ifcMgd.GetSubElementNumberToExport(MACRO_ELEMENT.POINT);
            SetMacroElementBarPercentage(c_macroElements, tot_macroElements);
            SetLabelText(label1, diz.TrMsg("Esportazione Punti..."));

            foreach (POINT_Single_Element el in ifcMgd.POINT_elements)
            {
                if (el.IsToExport)
                {
                    SetLabelText(label2, diz.TrMsg("Layer: ") + el.Layer);
                    // Writing into the settings field means this value stays set for every later
                    // call, including both polyline categories, which therefore receive the value
                    // from the last exported point.
                    settings.isCDPunto = el.IsCDPunto;
                    CDIFCApp.unmanagedAddElementToIFCModel((int)el.ElementType, el.Handle, settings);
                    double percentage = ((double)c_subElements / (double)tot_subElements) * 100;
                    m_Worker.ReportProgress((int)percentage);
                    if (m_Worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    c_subElements++;
                }
            }

            // polyline 2d
            m_Worker.ReportProgress(0);
            c_macroElements++;
            c_subElements = 1;
            tot_subElements = ifcMgd.GetSubElementNumberToExport(MACRO_ELEMENT.POLYLINE2D);
            SetMacroElementBarPercentage(c_macroElements, tot_macroElements);
            SetLabelText(label1, diz.TrMsg("Esportazione Polilinee 2D..."));
            // Both polyline categories come from one list split by Is2D, so each element appears
            // in exactly one of them.
            var el2d = ifcMgd.POLYLINE_elements.Where(t => t.Is2D == true).ToList();
            foreach (POLYLINE_Single_Element el in el2d)
            {
                if (el.IsToExport)
                {
                    SetLabelText(label2, diz.TrMsg("Layer: ") + el.Layer);
                    CDIFCApp.unmanagedAddElementToIFCModel((int)el.ElementType, el.Handle, settings);
                    double percentage = ((double)c_subElements / (double)tot_subElements) * 100;
                    m_Worker.ReportProgress((int)percentage);
                    if (m_Worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    c_subElements++;
                }
            }

            // polyline 3d
            m_Worker.ReportProgress(0);
            c_macroElements++;
            c_subElements = 1;
            tot_subElements = ifcMgd.GetSubElementNumberToExport(MACRO_ELEMENT.POLYLINE3D);
            SetMacroElementBarPercentage(c_macroElements, tot_macroElements);
            SetLabelText(label1, diz.TrMsg("Esportazione Polilinee 3D..."));
            var el3d = ifcMgd.POLYLINE_elements.Where(t => t.Is2D == false).ToList();
            foreach (POLYLINE_Single_Element el in el3d)
            {
                if (el.IsToExport)
                {
                    SetLabelText(label2, diz.TrMsg("Layer: ") + el.Layer);
                    CDIFCApp.unmanagedAddElementToIFCModel((int)el.ElementType, el.Handle, settings);
                    double percentage = ((double)c_subElements / (double)tot_subElements) * 100;
                    m_Worker.ReportProgress((int)percentage);
                    if (m_Worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    c_subElements++;
                }
            }

            // Only the labels change here; the file itself is written in the completion handler on
            // the UI thread.
            SetLabelText(label1, diz.TrMsg("Scrittura file IFC..."));
            SetLabelText(label2, "");
        }

        private void m_Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises this event on the thread that started it, here the UI thread
            // from Shown, so the bar can be set directly.
            pBar2.Value = e.ProgressPercentage;
            // Text drawn through CreateGraphics is not kept, so a repaint of the bar erases it
            // until the next report draws it again.
            pBar2.CreateGraphics().DrawString(e.ProgressPercentage.ToString() + "%",
            new Font("Arial", 8.25f, FontStyle.Regular), Brushes.Black,
            new PointF(pBar2.Width / 2 - 10, pBar2.Height / 2 - 7));
        }

        private void m_Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Both bars are forced to 100% whatever the outcome, including a cancelled or failed
            // run.
            pBar2.Value = 100;
            pBar2.CreateGraphics().DrawString("100%",
            new Font("Arial", 8.25f, FontStyle.Regular), Brushes.Black,
            new PointF(pBar2.Width / 2 - 10, pBar2.Height / 2 - 7));

            SetMacroElementBarPercentage(1, 1);
            // The write and free calls run before the outcome is checked, so they execute after a
            // cancel or an exception as well as after success.
            CDIFCApp.unmanagedWriteIFC(file);
            CDIFCApp.unmanagedFreeModel();

            // A cancelled or failed run closes the form after the message box; only a successful
            // run leaves it open.
            if (e.Cancelled == true)
            {
                MessageBox.Show(this, diz.TrMsg("Operazione interrotta!"), "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            else if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message, diz.TrMsg("Errore"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }       
            else
            {
                label1.Text = diz.TrMsg("Esportazione terminata!");
                label2.Visible = false;
                pBar2.Visible = false;
                // The height is divided by 1.6 and truncated to fit the single remaining bar; for
                // example, 155 becomes 96.
                Size = new Size(this.Width, (int)((double)this.Height / 1.6));
                // The worker is no longer busy at this point, so clicking this button now goes to
                // the Close branch of the click handler.
                b_cancel.Text = "OK";
            }
        }

        /// <summary>
        /// When called from the worker, this re-enters itself on the UI thread through Invoke,
        /// which blocks the worker until the bar is updated. The percentage is truncated to an
        /// integer: 1 of 3 gives 33.
        /// </summary>
        private void SetMacroElementBarPercentage(int current, int total)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => SetMacroElementBarPercentage(current, total)));
                return;
            }
            double percentage = ((double)current / (double)total) * 100;
            pBar1.Value = (int)percentage;
            pBar1.CreateGraphics().DrawString(pBar1.Value.ToString() + "%",
                new Font("Arial", 8.25f, FontStyle.Regular), Brushes.Black,
                new PointF(pBar1.Width / 2 - 10, pBar1.Height / 2 - 7));
        }

        /// <summary>
        /// Same thread hand-off as the bar helper, checked on the label itself.
        /// </summary>
        private void SetLabelText(Label label, string text)
        {
            if (label.InvokeRequired)
                label.Invoke(new Action(() => label.Text = text));
            else
                label.Text = text;
        }

        /// <summary>
        /// The same button cancels while the worker runs and closes the form once it has stopped.
        /// </summary>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            if (m_Worker.IsBusy)
            {
                // CancelAsync only sets CancellationPending; the loop in DoWork stops after its
                // current element.
                m_Worker.CancelAsync();
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// The worker is started only once the form is visible, so progress is drawn on controls
        /// that already exist on screen.
        /// </summary>
        private void WaitForm_Shown(object sender, EventArgs e)
        {
            m_Worker.RunWorkerAsync();
        }
    }
}
