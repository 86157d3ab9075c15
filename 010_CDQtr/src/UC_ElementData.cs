/*
 * Builds a property grid for one ELEMENT kind and writes each accepted cell edit straight into the
 * settings reached through the QtrManager. The constructor only stores the kind, manager,
 * dictionary and line-type list, and hooks grid events. Init must run afterwards: it styles the
 * grid and dispatches to the Init* builder for that kind, which fills column 0 with translated
 * labels and columns 1 and 2 with values read from qtman. When a cell is validated,
 * Dgv_CellValidating dispatches on the same kind to an Edit* routine that parses the shown value
 * and stores it, or returns 0 to cancel. Double-clicking a symbol cell opens FormSimboli, and the
 * chosen symbol goes through the same Edit* routines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDQtr
{
    public partial class UC_ElementData : UserControl
    {
        /// <summary>
        /// Selects the grid layout Init builds and the Edit routine Dgv_CellValidating calls. NONE
        /// matches no case in either switch, so the grid stays empty and every validation passes.
        /// Several values share one builder and one editor, which then branch on the value itself.
        /// For example, ARC_CENTRO and ARC_TAB both reach InitArco and EditArco but get different
        /// rows.
        /// </summary>
        public enum ELEMENT
        {
            NONE = 0, PA_VERTICI = 1, PA_TANGENTI = 2, PA_QUOTA = 3, RET_DIS = 4, RET_TAB = 5, ARC_CENTRO = 6, ARC_RAGGIO = 7,
            ARC_TANGENTI = 8, ARC_DIS = 9, ARC_TAB = 10, CLO_YM = 11, CLO_TANGENTI = 12, CLO_DIS = 13, CLO_TAB = 14,
            PAR_YM = 15, PAR_TANGENTI = 16, PAR_DIS = 17, PAR_TAB = 18, ALT = 19, ALLTR = 20
        }

        /// <summary>
        /// Fixed at construction and read by every handler. The row and column indexes each handler
        /// tests only mean something for the layout this value chose in Init, so the kind must not
        /// change once the grid is built.
        /// </summary>
        private ELEMENT tipo;

        /// <summary>
        /// Source of every initial cell value and target of every accepted edit. The Edit routines
        /// assign to its members (Tr, Ret, Arc, Clo, Par, Alt, NI_vx_polasse, NI_Arc_Cen) as each
        /// cell is validated, so there is no separate apply step and no local copy of the settings.
        /// </summary>
        private QtrManager qtman;
        /// <summary>
        /// Translates every label, header and combo item through TrMsg. EditArco compares the
        /// ARC_TAB combo text against TrMsg of the same keys InitArco used, so the match only works
        /// while both go through this one dictionary.
        /// </summary>
        private IDizionarioMgd diz;

        /// <summary>
        /// Cell styles filled in Init and shared by reference between columns. s_campo is the
        /// default style of the label column, and its back colour also greys the fixed cells of the
        /// ALT grid. s_value centres the editable columns. s_header styles the column headers of
        /// the three-column layouts.
        /// </summary>
        DataGridViewCellStyle s_header = new DataGridViewCellStyle();
        DataGridViewCellStyle s_value = new DataGridViewCellStyle();
        DataGridViewCellStyle s_button = new DataGridViewCellStyle();
        DataGridViewCellStyle s_campo = new DataGridViewCellStyle();

        /// <summary>
        /// Culture used to format numbers as "N4" and to parse them back with Float|AllowThousands,
        /// so the shown text round-trips. For example, 1234.5 is shown as "1,234.5000" and parses
        /// back to 1234.5 because the thousands comma is allowed.
        /// </summary>
        System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("En-Us");

        /// <summary>
        /// Items for every line-type combo. Most builders fall back to linetypes[0] when the stored
        /// name is not in the list, so they rely on the list having at least one entry.
        /// InitAltimetria alone tests Count before it picks a value.
        /// </summary>
        List<string> linetypes;

        /// <summary>
        /// Background given to label cells that head or belong to a sub-group of rows, such as the
        /// tangency options of PA_TANGENTI or the title rows of ALT. It sets them apart from the
        /// light-yellow default of s_campo.
        /// </summary>
        Color color1 = Color.AliceBlue;

        /// <summary>
        /// Stores references and wires handlers only. The grid has no rows or columns until Init
        /// runs. The list argument is kept as the same reference, so changes made to it before Init
        /// show up in the combos Init builds.
        /// </summary>
        public UC_ElementData(ELEMENT _tipo, QtrManager _qtman, IDizionarioMgd _diz, List<string> _linetypes)
        {
            // Must come first because it creates dgv, which the event hookups below dereference.
            this.InitializeComponent();

            tipo = _tipo;

            qtman = _qtman;
            diz = _diz;

            linetypes = _linetypes;

            // SelectionChanged hides the selection on label and locked cells. CellDoubleClick
            // opens the symbol picker. CellValidating commits edits into qtman, and it fires for
            // every cell the user leaves, not only for edited ones.
            dgv.SelectionChanged += Dgv_SelectionChanged;
            dgv.CellDoubleClick += ButtonSimboli_DbClick;
            dgv.CellValidating += Dgv_CellValidating;
        }

        /// <summary>
        /// Runs when the current cell is about to lose focus, even if the user never changed it, so
        /// each Edit routine must accept the unchanged value. e.FormattedValue is what the cell
        /// shows: text for text and combo cells, a bool for checkboxes, an image for image cells.
        /// The chosen routine parses it, stores it in qtman and returns 0 when it refuses.
        /// </summary>
        private void Dgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Defaults to accept, so a kind that matches no case (NONE) never blocks moving
            // between cells.
            int ok = 1;

            switch (tipo)
            {
                case ELEMENT.PA_VERTICI:
                case ELEMENT.PA_TANGENTI:
                case ELEMENT.PA_QUOTA:
                    ok = this.EditPolasse(tipo, e.ColumnIndex, e.RowIndex, e.FormattedValue);
                    break;
                case ELEMENT.RET_DIS:
                case ELEMENT.RET_TAB:
                    ok = this.EditRettifilo(tipo, e.ColumnIndex, e.RowIndex, e.FormattedValue);
                    break;
                case ELEMENT.ARC_CENTRO:
                case ELEMENT.ARC_RAGGIO:
                case ELEMENT.ARC_TANGENTI:
                case ELEMENT.ARC_DIS:
                case ELEMENT.ARC_TAB:
                    ok = this.EditArco(tipo, e.ColumnIndex, e.RowIndex, e.FormattedValue);
                    break;
                case ELEMENT.CLO_YM:
                case ELEMENT.CLO_TANGENTI:
                case ELEMENT.CLO_DIS:
                case ELEMENT.CLO_TAB:
                case ELEMENT.PAR_YM:
                case ELEMENT.PAR_TANGENTI:
                case ELEMENT.PAR_DIS:
                case ELEMENT.PAR_TAB:
                    ok = this.EditCurva(tipo, e.ColumnIndex, e.RowIndex, e.FormattedValue);
                    break;
                case ELEMENT.ALT:
                    ok = this.EditAltimetria(e.ColumnIndex, e.RowIndex, e.FormattedValue);
                    break;
                case ELEMENT.ALLTR:
                    ok = this.EditAllTr(e.ColumnIndex, e.RowIndex, e.FormattedValue);
                    break;
            }

            // Setting Cancel keeps focus in the cell with the rejected text. The Edit routines
            // return 0 before assigning, so qtman keeps its previous value. For example, typing
            // "abc" in a numeric cell fails TryParse, the routine returns 0, and the field is left
            // as it was.
            if (ok == 0)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Shows or hides dependent rows according to the checkbox in column 1 of the given row. It
        /// reads EditedFormattedValue rather than Value because, while a checkbox is being clicked,
        /// its new state is still a pending edit and not yet committed to Value.
        /// </summary>
        private void Dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (tipo == ELEMENT.PA_TANGENTI)
            {
                // For PA_TANGENTI, the checkbox in row 2 controls rows 3 and 4, and row 5 also
                // depends on the checkbox in row 4.
                if (e.ColumnIndex == 1 && e.RowIndex == 2)
                {
                    bool punti = (bool)dgv[1, 2].EditedFormattedValue;
                    dgv.Rows[3].Visible = punti;
                    dgv.Rows[4].Visible = punti;
                    if (!punti)
                    {
                        dgv.Rows[5].Visible = punti;
                    }
                    else
                    {
                        // When row 2 is turned on, row 5 reappears only if row 4 is also checked.
                        // For example, row 2 on and row 4 off leaves rows 3 and 4 visible and row
                        // 5 hidden.
                        dgv.Rows[5].Visible = (bool)dgv[1, 4].EditedFormattedValue;
                    }
                }
                else if (e.ColumnIndex == 1 && e.RowIndex == 4)
                {
                    bool progr = (bool)dgv[1, 4].EditedFormattedValue;
                    dgv.Rows[5].Visible = progr;
                }
            }
            else if (tipo == ELEMENT.PA_QUOTA)
            {
                // In PA_QUOTA only column 1 holds checkboxes. Rows 1, 4 and 6 are the values tied
                // to the checkboxes in row 0, rows 2–3 and row 5.
                if (e.ColumnIndex != 1)
                {
                    return;
                }
                if (e.RowIndex == 0)
                {
                    bool angini = (bool)dgv[1, 0].EditedFormattedValue;
                    dgv.Rows[1].Visible = angini;
                }
                else if (e.RowIndex == 2 || e.RowIndex == 3)
                {
                    bool tan = (bool)dgv[1, 2].EditedFormattedValue;
                    bool ret = (bool)dgv[1, 3].EditedFormattedValue;
                    // Row 4 is one value shared by the checkboxes in rows 2 and 3. It stays
                    // visible while either is on and hides only when both are off.
                    if (tan || ret)
                    {
                        dgv.Rows[4].Visible = true;
                    }
                    else
                    {
                        dgv.Rows[4].Visible = false;
                    }
                }
                else if (e.RowIndex == 5)
                {
                    bool dist = (bool)dgv[1, 5].EditedFormattedValue;
                    dgv.Rows[6].Visible = dist;
                }
            }
        }

        private void Dgv_SelectionChanged(object sender, EventArgs e)
        {
            // Both tests are needed because SelectedCells can be empty, for example right after
            // ClearSelection. Column 0 holds the read-only labels in every layout.
            if (dgv.SelectedCells != null && dgv.SelectedCells.Count > 0)
            {
                if (dgv.SelectedCells[0].ColumnIndex == 0)
                {
                    // tolgo la selezione delle celle disabilitate
                    dgv.ClearSelection();
                }
                // The second Count test matters: the ClearSelection just above may have emptied
                // SelectedCells, and indexing [0] afterwards would be out of range.
                if (tipo == ELEMENT.ALT && dgv.SelectedCells.Count > 0)
                {
                    // Rows 3 and 7 of the ALT grid are the title rows. All three of their cells
                    // are read-only, and their text sits in column 1.
                    if (dgv.SelectedCells[0].RowIndex == 3 || dgv.SelectedCells[0].RowIndex == 7)
                    {
                        dgv.ClearSelection();
                        return;
                    }
                    else if (dgv.SelectedCells[0].ColumnIndex == 2)
                    {
                        // In column 2, rows 0–2 and row 8 are the locked cells InitAltimetria
                        // coloured like the labels. Those rows have no label text to edit, so
                        // selecting them is undone.
                        int r = dgv.SelectedCells[0].RowIndex;
                        if (r < 3 || r == 8)
                        {
                            dgv.ClearSelection();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick a symbol for the single image cell of the layouts that have one. That
        /// cell is row 0 for PA_VERTICI and ARC_CENTRO, row 3 for PA_TANGENTI and row 8 for ALT,
        /// always in column 1. Any other cell, or any other kind, returns at once.
        /// </summary>
        private void ButtonSimboli_DbClick(object sender, DataGridViewCellEventArgs e)
        {
            switch (tipo)
            {
                case ELEMENT.PA_VERTICI:
                    if (!(e.RowIndex == 0 && e.ColumnIndex == 1))
                    {
                        return;
                    }
                    break;
                case ELEMENT.PA_TANGENTI:
                    if (!(e.RowIndex == 3 && e.ColumnIndex == 1))
                    {
                        return;
                    }
                    break;
                case ELEMENT.ARC_CENTRO:
                    if (!(e.RowIndex == 0 && e.ColumnIndex == 1))
                    {
                        return;
                    }
                    break;
                case ELEMENT.ALT:
                    if (!(e.RowIndex == 8 && e.ColumnIndex == 1))
                    {
                        return;
                    }
                    break;
                default: return;
            }

            // Screen position of the clicked cell's top-left corner, so the borderless picker
            // opens over the cell. StartPosition must be Manual for the form to use this Location.
            Point startpoint = dgv.PointToScreen(dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Location);

            FormSimboli fs = new FormSimboli();
            fs.FormBorderStyle = FormBorderStyle.None;
            fs.StartPosition = FormStartPosition.Manual;
            fs.Location = startpoint;
            // The cell's Tag holds the current symbol text set by the Init builders, and it
            // pre-selects that symbol in the picker. The cell's Value holds only the image.
            fs.setCellFromSimbolo(dgv[e.ColumnIndex, e.RowIndex].Tag.ToString());
            // Closing the picker with anything but OK leaves both the cell and qtman untouched.
            if (fs.ShowDialog() == DialogResult.OK)
            {
                // The image and the text in Tag are updated together, so a later double-click
                // reopens the picker on the new choice.
                dgv[e.ColumnIndex, e.RowIndex].Value = fs.GetImageSimbolo();
                dgv[e.ColumnIndex, e.RowIndex].Tag = fs.TextSimbolo;

                // The model is updated here directly because validating the image cell passes an
                // image, not a string, and the Edit routines store a symbol only when valore is a
                // string. Their return value is ignored, since for these cells they always return
                // 1.
                if (tipo == ELEMENT.PA_VERTICI || tipo == ELEMENT.PA_TANGENTI)
                {
                    EditPolasse(tipo, e.ColumnIndex, e.RowIndex, fs.TextSimbolo);
                }
                else if (tipo == ELEMENT.ARC_CENTRO)
                {
                    EditArco(tipo, e.ColumnIndex, e.RowIndex, fs.TextSimbolo);
                }
                else if (tipo == ELEMENT.ALT)
                {
                    this.EditAltimetria(e.ColumnIndex, e.RowIndex, fs.TextSimbolo);
                }
            }
        }

        /// <summary>
        /// Must be called once after construction, before the control is used. Row heights are
        /// derived from dgv.Height at the time of the call, so the rows are sized to the control's
        /// height then. Styles are filled first so the builders can assign them.
        /// </summary>
        public void Init()
        {
            // Turning off header visual styles lets the yellow back colour of s_header be drawn
            // instead of the system theme.
            dgv.EnableHeadersVisualStyles = false;
            s_header.Alignment = DataGridViewContentAlignment.MiddleCenter;
            s_header.BackColor = Color.Yellow;
            s_header.Font = new Font(dgv.Font, FontStyle.Bold);
            s_value.Alignment = DataGridViewContentAlignment.MiddleCenter;
            s_button.Alignment = DataGridViewContentAlignment.MiddleCenter;
            s_button.BackColor = Color.FromArgb(204, 204, 204);
            s_campo.Alignment = DataGridViewContentAlignment.MiddleLeft;
            s_campo.BackColor = Color.LightYellow;

            // Each kind gets its own row set. The row order each builder creates is the contract
            // that the matching Edit routine, the selection handler and the symbol picker rely on.
            switch (tipo)
            {
                case ELEMENT.PA_VERTICI:
                    this.InitPolasseVertici();
                    break;
                case ELEMENT.PA_TANGENTI:
                    this.InitPolasseTangenti();
                    break;
                case ELEMENT.PA_QUOTA:
                    this.InitPolasseQuota();
                    break;
                case ELEMENT.RET_DIS:
                case ELEMENT.RET_TAB:
                    this.InitRettifilo(tipo);
                    break;
                case ELEMENT.ARC_CENTRO:
                case ELEMENT.ARC_RAGGIO:
                case ELEMENT.ARC_TANGENTI:
                case ELEMENT.ARC_DIS:
                case ELEMENT.ARC_TAB:
                    this.InitArco(tipo);
                    break;
                case ELEMENT.CLO_YM:
                case ELEMENT.CLO_TANGENTI:
                case ELEMENT.CLO_DIS:
                case ELEMENT.CLO_TAB:
                case ELEMENT.PAR_YM:
                case ELEMENT.PAR_TANGENTI:
                case ELEMENT.PAR_DIS:
                case ELEMENT.PAR_TAB:
                    this.InitCurva(tipo);
                    break;
                case ELEMENT.ALT:
                    this.InitAltimetria();
                    break;
                case ELEMENT.ALLTR:
                    this.InitAllTr();
                    break;
            }

            // Runs after the builder because it walks the columns the builder created; before that
            // the grid has none.
            this.DisableColumnOrder();
        }

        /// <summary>
        /// NotSortable stops a header click from reordering rows, which would break the fixed row
        /// indexes used by every Edit routine.
        /// </summary>
        private void DisableColumnOrder()
        {
            foreach (DataGridViewColumn dgvc in dgv.Columns)
            {
                dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Two-column layout of six rows for PA_VERTICI: a symbol image, a prefix, a starting
        /// number and three checkboxes. These row indexes must match EditPolasse and
        /// ButtonSimboli_DbClick.
        /// </summary>
        private void InitPolasseVertici()
        {
            // Splits the height evenly among six rows. With the designer height of 138 px each row
            // gets 23 and a minimum of 22, so six rows need 132 px. The template is set before
            // RowCount so the new rows pick it up.
            int altezza = dgv.Height / 6;
            dgv.RowTemplate.MinimumHeight = altezza - 1;
            dgv.ColumnCount = 2;
            dgv.RowCount = 6;

            dgv.Columns[0].DefaultCellStyle = s_campo;
            dgv.Columns[0].ReadOnly = true;
            dgv.Columns[1].DefaultCellStyle = s_value;

            dgv[0, 0].Value = diz.TrMsg("Simbolo");
            dgv[0, 1].Value = diz.TrMsg("Prefisso");
            dgv[0, 2].Value = diz.TrMsg("Numero iniziale");
            dgv[0, 3].Value = diz.TrMsg("Primo punto tracciato");
            dgv[0, 4].Value = diz.TrMsg("Ultimo punto tracciato");
            dgv[0, 5].Value = diz.TrMsg("Coordinate in tabella");

            // Replaces the default text cell with an image cell. The symbol text goes in Tag so it
            // can be handed to FormSimboli and read back.
            DataGridViewImageCell dgvic = new DataGridViewImageCell();
            dgvic.Value = FormSimboli.GetImageDaSimbolo(qtman.Tr.pa_vert_simb);
            dgv[1, 0] = dgvic;
            dgv[1, 0].Tag = qtman.Tr.pa_vert_simb;
            dgv[1, 1].Value = qtman.Tr.pa_vert_prefisso;
            // Shown as plain text. EditPolasse parses it with int.TryParse, so only a whole number
            // is accepted back.
            dgv[1, 2].Value = qtman.NI_vx_polasse.ToString();
            dgv[1, 3] = new DataGridViewCheckBoxCell();
            // Only a stored value of exactly 1 shows as checked here. EditPolasse writes back 1 or
            // 0 when the cell is validated.
            dgv[1, 3].Value = (qtman.Tr.pa_vert_primo_pt == 1 ? true : false);
            dgv[1, 4] = new DataGridViewCheckBoxCell();
            dgv[1, 4].Value = (qtman.Tr.pa_vert_ultimo_pt == 1 ? true : false);
            dgv[1, 5] = new DataGridViewCheckBoxCell();
            dgv[1, 5].Value = (qtman.Tr.pa_vert_tab_coord == 1 ? true : false);
        }

        /// <summary>
        /// Six rows: a line-type combo, an extension, a checkbox at row 2 with the dependent
        /// symbol, a checkbox at row 4, and a starting value at row 5. Rows 2–5 are tinted with
        /// color1 as one group.
        /// </summary>
        private void InitPolasseTangenti()
        {
            int altezza = dgv.Height / 6;
            dgv.RowTemplate.MinimumHeight = altezza - 1;
            dgv.ColumnCount = 2;
            dgv.RowCount = 6;

            dgv.Columns[0].DefaultCellStyle = s_campo;
            dgv.Columns[0].ReadOnly = true;
            dgv.Columns[1].DefaultCellStyle = s_value;

            dgv[0, 0].Value = diz.TrMsg("Tipo linea");
            dgv[0, 1].Value = diz.TrMsg("Estensione [m]");
            dgv[0, 2].Value = diz.TrMsg("Punti di tangenza e raccordi");
            dgv[0, 2].Style.BackColor = color1;
            dgv[0, 3].Value = diz.TrMsg("Simbolo");
            dgv[0, 3].Style.BackColor = color1;
            dgv[0, 4].Value = diz.TrMsg("Riporta progressiva");
            dgv[0, 4].Style.BackColor = color1;
            dgv[0, 5].Value = diz.TrMsg("Progressiva iniziale");
            dgv[0, 5].Style.BackColor = color1;

            // A flat combo filled from linetypes. Its value must be one of these items, because a
            // combo cell holding a value outside its item list raises the grid's DataError event.
            DataGridViewComboBoxCell dgvcbc = new DataGridViewComboBoxCell();
            dgvcbc.FlatStyle = FlatStyle.Flat;
            dgvcbc.Items.AddRange(linetypes.ToArray());
            dgv[1, 0] = dgvcbc;
            // Falls back to the first line type when the stored name is not in the list, so the
            // combo always holds one of its own items.
            dgv[1, 0].Value = linetypes.Contains(qtman.Tr.pa_tg_tipolinea) ? qtman.Tr.pa_tg_tipolinea : linetypes[0];
            // Formatted as N4 in en-US, so 12.5 shows as "12.5000". EditPolasse parses it back
            // with the same culture.
            dgv[1, 1].Value = qtman.Tr.pa_tg_estensione.ToString("N4", ci);
            dgv[1, 2] = new DataGridViewCheckBoxCell();
            // Here any nonzero stored value shows as checked. When validated, the cell writes back
            // 1 or 0.
            dgv[1, 2].Value = (qtman.Tr.pa_tg_punti_tan == 0 ? false : true);
            DataGridViewImageCell dgvic = new DataGridViewImageCell();
            dgvic.Value = FormSimboli.GetImageDaSimbolo(qtman.Tr.pa_tg_simb);
            dgv[1, 3] = dgvic;
            dgv[1, 3].Tag = qtman.Tr.pa_tg_simb;
            dgv[1, 4] = new DataGridViewCheckBoxCell();
            dgv[1, 4].Value = (qtman.Tr.pa_tg_quota_prog == 0 ? false : true);
            dgv[1, 5].Value = qtman.Tr.pa_tg_progi.ToString("N4", ci);
        }

        /// <summary>
        /// Seven rows that pair each checkbox with the value it controls: row 0 with row 1, rows 2
        /// and 3 with row 4, and row 5 with row 6.
        /// </summary>
        private void InitPolasseQuota()
        {
            int altezza = dgv.Height / 7;
            dgv.RowTemplate.MinimumHeight = altezza - 1;
            dgv.ColumnCount = 2;
            dgv.RowCount = 7;

            dgv.Columns[0].DefaultCellStyle = s_campo;
            dgv.Columns[0].ReadOnly = true;
            dgv.Columns[1].DefaultCellStyle = s_value;

            dgv[0, 0].Value = diz.TrMsg("Angolo al vertice");
            dgv[0, 1].Value = diz.TrMsg("Scostamento");
            dgv[0, 2].Value = diz.TrMsg("Tangenti");
            dgv[0, 2].Style.BackColor = color1;
            dgv[0, 3].Value = diz.TrMsg("Rettifili");
            dgv[0, 3].Style.BackColor = color1;
            dgv[0, 4].Value = diz.TrMsg("Scostamento");
            dgv[0, 4].Style.BackColor = color1;
            dgv[0, 5].Value = diz.TrMsg("Distanza tra vertici");
            dgv[0, 6].Value = diz.TrMsg("Scostamento");

            dgv[1, 0] = new DataGridViewCheckBoxCell();
            dgv[1, 0].Value = (qtman.Tr.pa_quota_ang_vert == 0 ? false : true);
            // Unlike the other numeric cells, these values are put in as doubles rather than N4
            // text, so they show with the grid's default formatting. EditPolasse parses them with
            // the current culture.
            dgv[1, 1].Value = qtman.Tr.pa_quota_sco_ang_vert;
            dgv[1, 2] = new DataGridViewCheckBoxCell();
            dgv[1, 2].Value = (qtman.Tr.pa_quota_tangenti == 0 ? false : true);
            dgv[1, 3] = new DataGridViewCheckBoxCell();
            dgv[1, 3].Value = (qtman.Tr.pa_quota_rettifili == 0 ? false : true);
            dgv[1, 4].Value = qtman.Tr.pa_quota_sco_tanvert;
            dgv[1, 5] = new DataGridViewCheckBoxCell();
            dgv[1, 5].Value = (qtman.Tr.pa_quota_dist_vert == 0 ? false : true);
            dgv[1, 6].Value = qtman.Tr.pa_quota_sco_dist_vert;
        }

        /// <summary>
        /// Three-column layout with headers. For each datum, the column 1 checkbox chooses whether
        /// it is used and column 2 holds its label, at most 10 characters. RET_DIS has two rows at
        /// a fixed 50 px height; RET_TAB has six rows sized to the space under the header.
        /// </summary>
        private void InitRettifilo(ELEMENT el)
        {
            if (el == ELEMENT.RET_DIS)
            {
                int altezza = 50;
                dgv.RowTemplate.MinimumHeight = altezza;
                dgv.ColumnCount = 3;
                dgv.RowCount = 2;
                dgv.ColumnHeadersVisible = true;
                dgv.Columns[0].HeaderText = diz.TrMsg("Dato");
                dgv.Columns[1].HeaderText = diz.TrMsg("Scelta");
                dgv.Columns[2].HeaderText = diz.TrMsg("Etichetta");
                dgv.ColumnHeadersDefaultCellStyle = s_header;
                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;
                dgv.Columns[2].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Lunghezza");
                dgv[0, 1].Value = diz.TrMsg("Azimut");

                dgv[1, 0] = new DataGridViewCheckBoxCell();
                dgv[1, 0].Value = (qtman.Ret.d_l == 0 ? false : true);
                dgv[1, 1] = new DataGridViewCheckBoxCell();
                dgv[1, 1].Value = (qtman.Ret.d_ang == 0 ? false : true);

                dgv[2, 0].Value = qtman.Ret.d_lt;
                dgv[2, 1].Value = qtman.Ret.d_angt;
            }
            else
            {
                // The header height is subtracted before dividing. For example, with a 138 px grid
                // and a 23 px header, (138 − 23) / 6 = 19, and each row gets a minimum of 18.
                int altezza = (dgv.Height - dgv.ColumnHeadersHeight) / 6;
                dgv.RowTemplate.MinimumHeight = altezza - 1;
                dgv.ColumnCount = 3;
                dgv.RowCount = 6;
                dgv.ColumnHeadersVisible = true;
                dgv.Columns[0].HeaderText = diz.TrMsg("Dato");
                dgv.Columns[1].HeaderText = diz.TrMsg("Scelta");
                dgv.Columns[2].HeaderText = diz.TrMsg("Etichetta");
                dgv.ColumnHeadersDefaultCellStyle = s_header;
                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;
                dgv.Columns[2].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Lunghezza");
                dgv[0, 1].Value = diz.TrMsg("Azimuth");
                dgv[0, 2].Value = diz.TrMsg("X iniziale");
                dgv[0, 3].Value = diz.TrMsg("Y iniziale");
                dgv[0, 4].Value = diz.TrMsg("X finale");
                dgv[0, 5].Value = diz.TrMsg("Y finale");

                // Every column 1 cell becomes a checkbox before any value is set. Assigning a new
                // cell to a position replaces the old one, so a value set earlier would be lost.
                for (int i = 0; i < 6; i++)
                {
                    dgv[1, i] = new DataGridViewCheckBoxCell();
                }
                dgv[1, 0].Value = (qtman.Ret.t_l == 0 ? false : true);
                dgv[1, 1].Value = (qtman.Ret.t_ang == 0 ? false : true);
                dgv[1, 2].Value = (qtman.Ret.t_xi == 0 ? false : true);
                dgv[1, 3].Value = (qtman.Ret.t_yi == 0 ? false : true);
                dgv[1, 4].Value = (qtman.Ret.t_xf == 0 ? false : true);
                dgv[1, 5].Value = (qtman.Ret.t_yf == 0 ? false : true);

                dgv[2, 0].Value = qtman.Ret.t_lt;
                dgv[2, 1].Value = qtman.Ret.t_angt;
                dgv[2, 2].Value = qtman.Ret.t_xit;
                dgv[2, 3].Value = qtman.Ret.t_yit;
                dgv[2, 4].Value = qtman.Ret.t_xft;
                dgv[2, 5].Value = qtman.Ret.t_yft;
            }
        }

        /// <summary>
        /// Builds one of five layouts chosen by el. Each branch's row order is what EditArco
        /// expects for the same kind, and ARC_CENTRO's row 0 is the image cell that
        /// ButtonSimboli_DbClick handles.
        /// </summary>
        private void InitArco(ELEMENT el)
        {
            if (el == ELEMENT.ARC_CENTRO)
            {
                int altezza = 50;
                dgv.RowTemplate.MinimumHeight = altezza;
                dgv.ColumnCount = 2;
                dgv.RowCount = 4;

                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Simbolo");
                dgv[0, 1].Value = diz.TrMsg("Tabella coordinate");
                dgv[0, 2].Value = diz.TrMsg("Prefisso");
                dgv[0, 3].Value = diz.TrMsg("Numero iniziale");

                // Tag carries the current symbol text. ButtonSimboli_DbClick reads it from this
                // cell to pre-select the picker.
                DataGridViewImageCell dgvic = new DataGridViewImageCell();
                dgvic.Value = FormSimboli.GetImageDaSimbolo(qtman.Arc.c_simb);
                dgvic.Tag = qtman.Arc.c_simb;
                dgv[1, 0] = dgvic;
                dgv[1, 1] = new DataGridViewCheckBoxCell();
                dgv[1, 1].Value = (qtman.Arc.c_tabc == 0 ? false : true);
                dgv[1, 2].Value = qtman.Arc.c_prefisso;
                // NI_Arc_Cen is shown as text and parsed back with int.TryParse in EditArco.
                dgv[1, 3].Value = qtman.NI_Arc_Cen.ToString();
            }
            else if (el == ELEMENT.ARC_RAGGIO)
            {
                // Seven rows. Rows 0–3 are two checkbox/value pairs, row 4 is a line-type combo,
                // and rows 5–6 are a checkbox with its distance. Numbers use N4 in en-US to match
                // the parsing in EditArco.
                int altezza = dgv.Height / 7;
                dgv.RowTemplate.MinimumHeight = altezza - 1;
                dgv.ColumnCount = 2;
                dgv.RowCount = 7;

                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Quota raggi");
                dgv[0, 1].Value = diz.TrMsg("Scostamento");
                dgv[0, 2].Value = diz.TrMsg("Quota angolo al vertice");
                dgv[0, 2].Style.BackColor = color1;
                dgv[0, 3].Value = diz.TrMsg("Scostamento");
                dgv[0, 3].Style.BackColor = color1;
                dgv[0, 4].Value = diz.TrMsg("Tipo linea");
                dgv[0, 5].Value = diz.TrMsg("Abilita troncamento");
                dgv[0, 5].Style.BackColor = color1;
                dgv[0, 6].Value = diz.TrMsg("Distanza di troncamento\t[m]");
                dgv[0, 6].Style.BackColor = color1;

                dgv[1, 0] = new DataGridViewCheckBoxCell();
                dgv[1, 0].Value = (qtman.Arc.r_qrag == 0 ? false : true);
                dgv[1, 1].Value = qtman.Arc.r_sco_qrag.ToString("N4", ci);
                dgv[1, 2] = new DataGridViewCheckBoxCell();
                dgv[1, 2].Value = (qtman.Arc.r_qac == 0 ? false : true);
                dgv[1, 3].Value = qtman.Arc.r_sco_qac.ToString("N4", ci);
                DataGridViewComboBoxCell dgvcbc = new DataGridViewComboBoxCell();
                dgvcbc.Items.AddRange(linetypes.ToArray());
                dgv[1, 4] = dgvcbc;
                dgv[1, 4].Value = linetypes.Contains(qtman.Arc.r_tipolinea) ? qtman.Arc.r_tipolinea : linetypes[0];
                dgv[1, 5] = new DataGridViewCheckBoxCell();
                dgv[1, 5].Value = (qtman.Arc.r_ab_tror == 0 ? false : true);
                dgv[1, 6].Value = qtman.Arc.r_tror.ToString("N4", ci);
            }
            else if (el == ELEMENT.ARC_TANGENTI)
            {
                // Six rows: two checkbox/value pairs, a line-type combo at row 4 and an extension
                // at row 5. This is the same shape as the TANGENTI layout in InitCurva.
                int altezza = dgv.Height / 6;
                dgv.RowTemplate.MinimumHeight = altezza - 1;
                dgv.ColumnCount = 2;
                dgv.RowCount = 6;

                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Quota tangenti");
                dgv[0, 1].Value = diz.TrMsg("Scostamento");
                dgv[0, 2].Value = diz.TrMsg("Quota angolo al vertice");
                dgv[0, 2].Style.BackColor = color1;
                dgv[0, 3].Value = diz.TrMsg("Scostamento");
                dgv[0, 3].Style.BackColor = color1;
                dgv[0, 4].Value = diz.TrMsg("Tipo linea");
                dgv[0, 5].Value = diz.TrMsg("Estensione [m]");

                dgv[1, 0] = new DataGridViewCheckBoxCell();
                dgv[1, 0].Value = (qtman.Arc.t_qtang == 0 ? false : true);
                dgv[1, 1].Value = qtman.Arc.t_sco_qtang.ToString("N4", ci);
                dgv[1, 2] = new DataGridViewCheckBoxCell();
                dgv[1, 2].Value = (qtman.Arc.t_qat == 0 ? false : true);
                dgv[1, 3].Value = qtman.Arc.t_sco_qat.ToString("N4", ci);
                DataGridViewComboBoxCell dgvcbc = new DataGridViewComboBoxCell();
                dgvcbc.Items.AddRange(linetypes.ToArray());
                dgv[1, 4] = dgvcbc;
                dgv[1, 4].Value = linetypes.Contains(qtman.Arc.t_tipolinea) ? qtman.Arc.t_tipolinea : linetypes[0];
                dgv[1, 5].Value = qtman.Arc.t_estensione.ToString("N4", ci);
            }
            else if (el == ELEMENT.ARC_DIS)
            {
                // Six checkbox/label pairs under headers. Each label is limited to 10 characters
                // by EditArco.
                int altezza = (dgv.Height - dgv.ColumnHeadersHeight) / 6;
                dgv.RowTemplate.MinimumHeight = altezza - 1;
                dgv.ColumnCount = 3;
                dgv.RowCount = 6;
                dgv.ColumnHeadersVisible = true;
                dgv.Columns[0].HeaderText = diz.TrMsg("Dato");
                dgv.Columns[1].HeaderText = diz.TrMsg("Scelta");
                dgv.Columns[2].HeaderText = diz.TrMsg("Etichetta");
                dgv.ColumnHeadersDefaultCellStyle = s_header;
                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;
                dgv.Columns[2].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Raggio");
                dgv[0, 1].Value = diz.TrMsg("Angolo al centro");
                dgv[0, 2].Value = diz.TrMsg("Tangente");
                dgv[0, 3].Value = diz.TrMsg("Sviluppo");
                dgv[0, 4].Value = diz.TrMsg("Freccia");
                dgv[0, 5].Value = diz.TrMsg("Corda");

                for (int i = 0; i < 6; i++)
                {
                    dgv[1, i] = new DataGridViewCheckBoxCell();
                }

                dgv[1, 0].Value = (qtman.Arc.dis_r == 0 ? false : true);
                dgv[1, 1].Value = (qtman.Arc.dis_ac == 0 ? false : true);
                dgv[1, 2].Value = (qtman.Arc.dis_t == 0 ? false : true);
                dgv[1, 3].Value = (qtman.Arc.dis_s == 0 ? false : true);
                dgv[1, 4].Value = (qtman.Arc.dis_f == 0 ? false : true);
                dgv[1, 5].Value = (qtman.Arc.dis_corda == 0 ? false : true);

                dgv[2, 0].Value = qtman.Arc.dis_rt;
                dgv[2, 1].Value = qtman.Arc.dis_act;
                dgv[2, 2].Value = qtman.Arc.dis_tt;
                dgv[2, 3].Value = qtman.Arc.dis_st;
                dgv[2, 4].Value = qtman.Arc.dis_ft;
                dgv[2, 5].Value = qtman.Arc.dis_cordat;
            }
            else if (el == ELEMENT.ARC_TAB)
            {
                // Ten rows: nine checkbox/label pairs, then a combo at row 9 for the reference
                // choice. Row 9 has no label, so its column 2 cell is locked.
                int altezza = (dgv.Height - dgv.ColumnHeadersHeight) / 10;
                dgv.RowTemplate.MinimumHeight = altezza - 1;
                dgv.ColumnCount = 3;
                dgv.RowCount = 10;
                dgv.ColumnHeadersVisible = true;
                dgv.Columns[0].HeaderText = diz.TrMsg("Dato");
                dgv.Columns[1].HeaderText = diz.TrMsg("Scelta");
                dgv.Columns[2].HeaderText = diz.TrMsg("Etichetta");
                dgv.ColumnHeadersDefaultCellStyle = s_header;
                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;
                dgv.Columns[2].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Raggio");
                dgv[0, 1].Value = diz.TrMsg("Angolo al centro");
                dgv[0, 2].Value = diz.TrMsg("Tangente");
                dgv[0, 3].Value = diz.TrMsg("Sviluppo");
                dgv[0, 4].Value = diz.TrMsg("Freccia");
                dgv[0, 5].Value = diz.TrMsg("Corda");
                dgv[0, 6].Value = diz.TrMsg("Sopraelevazione");
                dgv[0, 7].Value = diz.TrMsg("Velocità");
                dgv[0, 8].Value = diz.TrMsg("Freccia su 20m");
                dgv[0, 9].Value = diz.TrMsg("Tipo di riferimento");
                dgv[0, 9].Style.BackColor = color1;

                // Only rows 0–8 become checkboxes; row 9 gets the combo built below.
                for (int i = 0; i < 9; i++)
                {
                    dgv[1, i] = new DataGridViewCheckBoxCell();
                }

                dgv[1, 0].Value = (qtman.Arc.tab_r == 0 ? false : true);
                dgv[1, 1].Value = (qtman.Arc.tab_ac == 0 ? false : true);
                dgv[1, 2].Value = (qtman.Arc.tab_t == 0 ? false : true);
                dgv[1, 3].Value = (qtman.Arc.tab_s == 0 ? false : true);
                dgv[1, 4].Value = (qtman.Arc.tab_f == 0 ? false : true);
                dgv[1, 5].Value = (qtman.Arc.tab_corda == 0 ? false : true);
                dgv[1, 6].Value = (qtman.Arc.tab_H == 0 ? false : true);
                dgv[1, 7].Value = (qtman.Arc.tab_v1 == 0 ? false : true);
                dgv[1, 8].Value = (qtman.Arc.tab_f20m == 0 ? false : true);
                DataGridViewComboBoxCell dgvcbc = new DataGridViewComboBoxCell();
                dgvcbc.Items.AddRange(new object[]
                {
                diz.TrMsg("Nessuno"),
                diz.TrMsg("Al vertice"),
                diz.TrMsg("Al centro")
                });
                // Three int flags map to one combo choice, tested in the order tab_rifn, tab_rifc,
                // tab_rifv. If all three are 0, no branch runs and the combo has no value.
                // EditArco turns the chosen text back into exactly one set flag.
                if (qtman.Arc.tab_rifn != 0)
                {
                    dgvcbc.Value = diz.TrMsg("Nessuno");
                }
                else if (qtman.Arc.tab_rifc != 0)
                {
                    dgvcbc.Value = diz.TrMsg("Al centro");
                }
                else if (qtman.Arc.tab_rifv != 0)
                {
                    dgvcbc.Value = diz.TrMsg("Al vertice");
                }
                dgv[1, 9] = dgvcbc;

                // Column 2 of row 9 has no label to edit. It is emptied, given the grid's
                // background colour and made read-only.
                dgv[2, 9].Value = "";
                dgv[2, 9].Style.BackColor = dgv.BackgroundColor;
                dgv[2, 9].ReadOnly = true;

                dgv[2, 0].Value = qtman.Arc.tab_rt;
                dgv[2, 1].Value = qtman.Arc.tab_act;
                dgv[2, 2].Value = qtman.Arc.tab_tt;
                dgv[2, 3].Value = qtman.Arc.tab_st;
                dgv[2, 4].Value = qtman.Arc.tab_ft;
                dgv[2, 5].Value = qtman.Arc.tab_cordat;
                dgv[2, 6].Value = qtman.Arc.tab_Ht;
                dgv[2, 7].Value = qtman.Arc.tab_v1t;
                dgv[2, 8].Value = qtman.Arc.tab_f20mt;
            }
        }

        /// <summary>
        /// Layouts for the CLO_* and PAR_* kinds. The YM and TANGENTI variants serve both families
        /// and read from qtman.Clo or qtman.Par by kind. The DIS and TAB variants have their own
        /// rows for each family.
        /// </summary>
        private void InitCurva(ELEMENT el)
        {
            if (el == ELEMENT.CLO_YM || el == ELEMENT.PAR_YM)
            {
                // q holds whichever of Clo and Par matches el. EditCurva treats both as C6_MGD, so
                // the same ym_* members are read from either.
                var q = (el == ELEMENT.CLO_YM ? qtman.Clo : qtman.Par);

                int altezza = dgv.Height / 7;
                dgv.RowTemplate.MinimumHeight = altezza - 1;
                dgv.ColumnCount = 2;
                dgv.RowCount = 7;

                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Quota Ym");
                dgv[0, 1].Value = diz.TrMsg("Scostamento");
                dgv[0, 2].Value = diz.TrMsg("Quota angolo finale");
                dgv[0, 2].Style.BackColor = color1;
                dgv[0, 3].Value = diz.TrMsg("Scostamento");
                dgv[0, 3].Style.BackColor = color1;
                dgv[0, 4].Value = diz.TrMsg("Tipo linea");
                dgv[0, 5].Value = diz.TrMsg("Abilita troncamento");
                dgv[0, 5].Style.BackColor = color1;
                dgv[0, 6].Value = diz.TrMsg("Distanza di troncamento\t[m]");
                dgv[0, 6].Style.BackColor = color1;

                dgv[1, 0] = new DataGridViewCheckBoxCell();
                dgv[1, 0].Value = (q.ym_qy == 0 ? false : true);
                dgv[1, 1].Value = q.ym_sco_qy.ToString("N4", ci);
                dgv[1, 2] = new DataGridViewCheckBoxCell();
                dgv[1, 2].Value = (q.ym_qa == 0 ? false : true);
                dgv[1, 3].Value = q.ym_sco_qa.ToString("N4", ci);
                DataGridViewComboBoxCell dgvcbc = new DataGridViewComboBoxCell();
                dgvcbc.Items.AddRange(linetypes.ToArray());
                dgv[1, 4] = dgvcbc;
                dgv[1, 4].Value = linetypes.Contains(q.ym_tipolinea) ? q.ym_tipolinea : linetypes[0];
                dgv[1, 5] = new DataGridViewCheckBoxCell();
                dgv[1, 5].Value = (q.ym_ab_dtroy == 0 ? false : true);
                dgv[1, 6].Value = q.ym_dtroy.ToString("N4", ci);
            }
            else if (el == ELEMENT.CLO_TANGENTI || el == ELEMENT.PAR_TANGENTI)
            {
                // As in the YM branch, one block serves both families by choosing Clo or Par from
                // el. The rows match the TANGENTI branch of EditCurva.
                var q = (el == ELEMENT.CLO_TANGENTI ? qtman.Clo : qtman.Par);

                int altezza = dgv.Height / 6;
                dgv.RowTemplate.MinimumHeight = altezza - 1;
                dgv.ColumnCount = 2;
                dgv.RowCount = 6;

                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Quota tangenti");
                dgv[0, 1].Value = diz.TrMsg("Scostamento");
                dgv[0, 2].Value = diz.TrMsg("Quota angolo al vertice");
                dgv[0, 2].Style.BackColor = color1;
                dgv[0, 3].Value = diz.TrMsg("Scostamento");
                dgv[0, 3].Style.BackColor = color1;
                dgv[0, 4].Value = diz.TrMsg("Tipo linea");
                dgv[0, 5].Value = diz.TrMsg("Estensione [m]");

                dgv[1, 0] = new DataGridViewCheckBoxCell();
                dgv[1, 0].Value = (q.tg_qtang == 0 ? false : true);
                dgv[1, 1].Value = q.tg_sco_qtang.ToString("N4", ci);
                dgv[1, 2] = new DataGridViewCheckBoxCell();
                dgv[1, 2].Value = (q.tg_qat == 0 ? false : true);
                dgv[1, 3].Value = q.tg_sco_qat.ToString("N4", ci);
                DataGridViewComboBoxCell dgvcbc = new DataGridViewComboBoxCell();
                dgvcbc.Items.AddRange(linetypes.ToArray());
                dgv[1, 4] = dgvcbc;
                dgv[1, 4].Value = linetypes.Contains(q.tg_tipolinea) ? q.tg_tipolinea : linetypes[0];
                dgv[1, 5].Value = q.tg_estt.ToString("N4", ci);
            }
            else if (el == ELEMENT.CLO_DIS)
            {
                // Five checkbox/label pairs for the CLO family only. EditCurva's CLO_DIS branch
                // uses the same row order.
                int altezza = (dgv.Height - dgv.ColumnHeadersHeight) / 5;
                dgv.RowTemplate.MinimumHeight = altezza - 1;
                dgv.ColumnCount = 3;
                dgv.RowCount = 5;
                dgv.ColumnHeadersVisible = true;
                dgv.Columns[0].HeaderText = diz.TrMsg("Dato");
                dgv.Columns[1].HeaderText = diz.TrMsg("Scelta");
                dgv.Columns[2].HeaderText = diz.TrMsg("Etichetta");
                dgv.ColumnHeadersDefaultCellStyle = s_header;
                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;
                dgv.Columns[2].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Parametro N");
                dgv[0, 1].Value = diz.TrMsg("Paramatro A");
                dgv[0, 2].Value = diz.TrMsg("Lunghezza");
                dgv[0, 3].Value = diz.TrMsg("Angolo finale");
                dgv[0, 4].Value = diz.TrMsg("Scostamento");

                for (int i = 0; i < 5; i++)
                {
                    dgv[1, i] = new DataGridViewCheckBoxCell();
                }

                dgv[1, 0].Value = (qtman.Clo.q_qn == 0 ? false : true);
                dgv[1, 1].Value = (qtman.Clo.q_qa == 0 ? false : true);
                dgv[1, 2].Value = (qtman.Clo.q_ql == 0 ? false : true);
                dgv[1, 3].Value = (qtman.Clo.q_qaf == 0 ? false : true);
                dgv[1, 4].Value = (qtman.Clo.q_qs == 0 ? false : true);

                dgv[2, 0].Value = qtman.Clo.q_qnt;
                dgv[2, 1].Value = qtman.Clo.q_qat;
                dgv[2, 2].Value = qtman.Clo.q_qlt;
                dgv[2, 3].Value = qtman.Clo.q_qaft;
                dgv[2, 4].Value = qtman.Clo.q_qst;
            }
            else if (el == ELEMENT.CLO_TAB)
            {
                // Fifteen checkbox rows. Unlike most layouts the minimum height is not reduced by
                // one. Row 14 has only a checkbox: its column 2 cell is locked and greyed.
                int altezza = (dgv.Height - dgv.ColumnHeadersHeight) / 15;
                dgv.RowTemplate.MinimumHeight = altezza;
                dgv.ColumnCount = 3;
                dgv.RowCount = 15;
                dgv.ColumnHeadersVisible = true;
                dgv.Columns[0].HeaderText = diz.TrMsg("Dato");
                dgv.Columns[1].HeaderText = diz.TrMsg("Scelta");
                dgv.Columns[2].HeaderText = diz.TrMsg("Etichetta");
                dgv.ColumnHeadersDefaultCellStyle = s_header;
                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;
                dgv.Columns[2].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Parametro N");
                dgv[0, 1].Value = diz.TrMsg("Parametro A");
                dgv[0, 2].Value = diz.TrMsg("Lunghezza");
                dgv[0, 3].Value = diz.TrMsg("Angolo finale");
                dgv[0, 4].Value = diz.TrMsg("Scostamento");
                dgv[0, 5].Value = diz.TrMsg("Tangente lunga");
                dgv[0, 6].Value = diz.TrMsg("Tangente corta");
                dgv[0, 7].Value = diz.TrMsg("X finale");
                dgv[0, 8].Value = diz.TrMsg("Y finale");
                dgv[0, 9].Value = diz.TrMsg("Xm");
                dgv[0, 10].Value = diz.TrMsg("Raggio finale");
                dgv[0, 11].Value = diz.TrMsg("F");
                dgv[0, 12].Value = diz.TrMsg("T");
                dgv[0, 13].Value = diz.TrMsg("Corda");
                dgv[0, 14].Value = diz.TrMsg("Riferimento al vertice");

                for (int i = 0; i < 15; i++)
                {
                    dgv[1, i] = new DataGridViewCheckBoxCell();
                }

                dgv[1, 0].Value = (qtman.Clo.tab_tn == 0 ? false : true);
                dgv[1, 1].Value = (qtman.Clo.tab_ta == 0 ? false : true);
                dgv[1, 2].Value = (qtman.Clo.tab_tl == 0 ? false : true);
                dgv[1, 3].Value = (qtman.Clo.tab_taf == 0 ? false : true);
                dgv[1, 4].Value = (qtman.Clo.tab_ts == 0 ? false : true);
                dgv[1, 5].Value = (qtman.Clo.tab_ttl == 0 ? false : true);
                dgv[1, 6].Value = (qtman.Clo.tab_ttc == 0 ? false : true);
                dgv[1, 7].Value = (qtman.Clo.tab_tx == 0 ? false : true);
                dgv[1, 8].Value = (qtman.Clo.tab_ty == 0 ? false : true);
                dgv[1, 9].Value = (qtman.Clo.tab_txm == 0 ? false : true);
                dgv[1, 10].Value = (qtman.Clo.tab_tr == 0 ? false : true);
                dgv[1, 11].Value = (qtman.Clo.tab_tf == 0 ? false : true);
                dgv[1, 12].Value = (qtman.Clo.tab_tt == 0 ? false : true);
                dgv[1, 13].Value = (qtman.Clo.tab_tc == 0 ? false : true);
                dgv[1, 14].Value = (qtman.Clo.tab_rif == 0 ? false : true);

                dgv[2, 0].Value = qtman.Clo.tab_tnt;
                dgv[2, 1].Value = qtman.Clo.tab_tat;
                dgv[2, 2].Value = qtman.Clo.tab_tlt;
                dgv[2, 3].Value = qtman.Clo.tab_taft;
                dgv[2, 4].Value = qtman.Clo.tab_tst;
                dgv[2, 5].Value = qtman.Clo.tab_ttlt;
                dgv[2, 6].Value = qtman.Clo.tab_ttct;
                dgv[2, 7].Value = qtman.Clo.tab_txt;
                dgv[2, 8].Value = qtman.Clo.tab_tyt;
                dgv[2, 9].Value = qtman.Clo.tab_txmt;
                dgv[2, 10].Value = qtman.Clo.tab_trt;
                dgv[2, 11].Value = qtman.Clo.tab_tft;
                dgv[2, 12].Value = qtman.Clo.tab_ttt;
                dgv[2, 13].Value = qtman.Clo.tab_tct;
                dgv[2, 14].ReadOnly = true;
                dgv[2, 14].Style.BackColor = dgv.BackgroundColor;

                // Sizes the columns to their contents once all fifteen rows are filled.
                dgv.AutoResizeColumns();
            }
            else if (el == ELEMENT.PAR_DIS)
            {
                // Four rows read from qtman.Par. There is no row for N as in CLO_DIS, so Par.q_qa
                // sits at row 0 and every later member moves up one row.
                int altezza = (dgv.Height - dgv.ColumnHeadersHeight) / 4;
                dgv.RowTemplate.MinimumHeight = altezza - 1;
                dgv.ColumnCount = 3;
                dgv.RowCount = 4;
                dgv.ColumnHeadersVisible = true;
                dgv.Columns[0].HeaderText = diz.TrMsg("Dato");
                dgv.Columns[1].HeaderText = diz.TrMsg("Scelta");
                dgv.Columns[2].HeaderText = diz.TrMsg("Etichetta");
                dgv.ColumnHeadersDefaultCellStyle = s_header;
                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;
                dgv.Columns[2].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Lunghezza tangente");
                dgv[0, 1].Value = diz.TrMsg("Sviluppo raccordo");
                dgv[0, 2].Value = diz.TrMsg("Angolo finale");
                dgv[0, 3].Value = diz.TrMsg("Scostamento");

                for (int i = 0; i < 4; i++)
                {
                    dgv[1, i] = new DataGridViewCheckBoxCell();
                }
                dgv[1, 0].Value = (qtman.Par.q_qa == 0 ? false : true);
                dgv[1, 1].Value = (qtman.Par.q_ql == 0 ? false : true);
                dgv[1, 2].Value = (qtman.Par.q_qaf == 0 ? false : true);
                dgv[1, 3].Value = (qtman.Par.q_qs == 0 ? false : true);

                dgv[2, 0].Value = qtman.Par.q_qat;
                dgv[2, 1].Value = qtman.Par.q_qlt;
                dgv[2, 2].Value = qtman.Par.q_qaft;
                dgv[2, 3].Value = qtman.Par.q_qst;

                dgv.AutoResizeColumns();
            }
            else if (el == ELEMENT.PAR_TAB)
            {
                // Twelve checkbox rows for the PAR family. Row 11 has only a checkbox, so its
                // column 2 cell is locked like the last row of CLO_TAB.
                int altezza = (dgv.Height - dgv.ColumnHeadersHeight) / 12;
                dgv.RowTemplate.MinimumHeight = altezza;
                dgv.ColumnCount = 3;
                dgv.RowCount = 12;
                dgv.ColumnHeadersVisible = true;
                dgv.Columns[0].HeaderText = diz.TrMsg("Dato");
                dgv.Columns[1].HeaderText = diz.TrMsg("Scelta");
                dgv.Columns[2].HeaderText = diz.TrMsg("Etichetta");
                dgv.ColumnHeadersDefaultCellStyle = s_header;
                dgv.Columns[0].DefaultCellStyle = s_campo;
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[1].DefaultCellStyle = s_value;
                dgv.Columns[2].DefaultCellStyle = s_value;

                dgv[0, 0].Value = diz.TrMsg("Lunghezza tangente");
                dgv[0, 1].Value = diz.TrMsg("Sviluppo");
                dgv[0, 2].Value = diz.TrMsg("Angolo finale");
                dgv[0, 3].Value = diz.TrMsg("Scostamento");
                dgv[0, 4].Value = diz.TrMsg("Raggio finale");
                dgv[0, 5].Value = diz.TrMsg("Tangente lunga");
                dgv[0, 6].Value = diz.TrMsg("Tangente corta");
                dgv[0, 7].Value = diz.TrMsg("X iniziale");
                dgv[0, 8].Value = diz.TrMsg("Y iniziale");
                dgv[0, 9].Value = diz.TrMsg("X finale");
                dgv[0, 10].Value = diz.TrMsg("Y finale");
                dgv[0, 11].Value = diz.TrMsg("Riferimento al vertice");

                for (int i = 0; i < 12; i++)
                {
                    dgv[1, i] = new DataGridViewCheckBoxCell();
                }

                dgv[1, 0].Value = (qtman.Par.tab_ta == 0 ? false : true);
                dgv[1, 1].Value = (qtman.Par.tab_tl == 0 ? false : true);
                dgv[1, 2].Value = (qtman.Par.tab_taf == 0 ? false : true);
                dgv[1, 3].Value = (qtman.Par.tab_ts == 0 ? false : true);
                dgv[1, 4].Value = (qtman.Par.tab_tr == 0 ? false : true);
                dgv[1, 5].Value = (qtman.Par.tab_ttl == 0 ? false : true);
                dgv[1, 6].Value = (qtman.Par.tab_ttc == 0 ? false : true);
                dgv[1, 7].Value = (qtman.Par.tab_txi == 0 ? false : true);
                dgv[1, 8].Value = (qtman.Par.tab_tyi == 0 ? false : true);
                dgv[1, 9].Value = (qtman.Par.tab_tx == 0 ? false : true);
                dgv[1, 10].Value = (qtman.Par.tab_ty == 0 ? false : true);
                dgv[1, 11].Value = (qtman.Par.tab_rif == 0 ? false : true);

                dgv[2, 0].Value = qtman.Par.tab_tat;
                dgv[2, 1].Value = qtman.Par.tab_tlt;
                dgv[2, 2].Value = qtman.Par.tab_taft;
                dgv[2, 3].Value = qtman.Par.tab_tst;
                dgv[2, 4].Value = qtman.Par.tab_trt;
                dgv[2, 5].Value = qtman.Par.tab_ttlt;
                dgv[2, 6].Value = qtman.Par.tab_ttct;
                dgv[2, 7].Value = qtman.Par.tab_txit;
                dgv[2, 8].Value = qtman.Par.tab_tyit;
                dgv[2, 9].Value = qtman.Par.tab_txt;
                dgv[2, 10].Value = qtman.Par.tab_tyt;
                dgv[2, 11].ReadOnly = true;
                dgv[2, 11].Style.BackColor = dgv.BackgroundColor;

                dgv.AutoResizeColumns();
            }
        }

        /// <summary>
        /// Nineteen rows. Rows 0–2 are general values edited in column 1 only. Rows 3 and 7 are
        /// read-only title rows whose text sits in column 1. Rows 4–6 and 9–18 are checkbox/label
        /// pairs. Row 8 holds the vertex symbol image.
        /// </summary>
        private void InitAltimetria()
        {
            // The minimum height is the full quotient here. For example, if the height minus the
            // header is 380 px, each of the 19 rows gets 20.
            int altezza = (dgv.Height - dgv.ColumnHeadersHeight) / 19;
            dgv.RowTemplate.MinimumHeight = altezza;
            dgv.ColumnCount = 3;
            dgv.RowCount = 19;
            dgv.ColumnHeadersVisible = true;
            dgv.Columns[0].HeaderText = diz.TrMsg("Dato");
            dgv.Columns[1].HeaderText = diz.TrMsg("Scelta");
            dgv.Columns[2].HeaderText = diz.TrMsg("Etichetta");
            dgv.ColumnHeadersDefaultCellStyle = s_header;
            dgv.Columns[0].DefaultCellStyle = s_campo;
            dgv.Columns[0].ReadOnly = true;
            dgv.Columns[1].DefaultCellStyle = s_value;
            dgv.Columns[2].DefaultCellStyle = s_value;

            dgv[0, 0].Value = diz.TrMsg("Offset tracciato");
            dgv[0, 1].Value = diz.TrMsg("Larghezza tacca");
            dgv[0, 2].Value = diz.TrMsg("Layer Profilo");
            dgv[1, 3].Value = diz.TrMsg("LIVELLETTE");
            dgv[0, 4].Value = diz.TrMsg("Variazione di quota");
            dgv[0, 5].Value = diz.TrMsg("Lunghezza");
            dgv[0, 6].Value = diz.TrMsg("Pendenza");
            dgv[1, 7].Value = diz.TrMsg("VERTICI");
            dgv[0, 8].Value = diz.TrMsg("Simbolo");
            dgv[0, 9].Value = diz.TrMsg("Progresiva");
            dgv[0, 10].Value = diz.TrMsg("Quota");
            dgv[0, 11].Value = diz.TrMsg("Pendenza in entrata");
            dgv[0, 12].Value = diz.TrMsg("Pendenza in uscita");
            dgv[0, 13].Value = diz.TrMsg("Variazione di pendenza");
            dgv[0, 14].Value = diz.TrMsg("Raggio");
            dgv[0, 15].Value = diz.TrMsg("Tangente");
            dgv[0, 16].Value = diz.TrMsg("Freccia");
            dgv[0, 17].Value = diz.TrMsg("Prog. inizio curva");
            dgv[0, 18].Value = diz.TrMsg("Prog. fine curva");

            // One loop covers two jobs that both use indexes 0–2. It tints and locks all three
            // cells of title rows 3 and 7, and it locks column 2 of rows 0–2, which have no label.
            for (int i = 0; i < 3; i++)
            {
                dgv[i, 3].Style.BackColor = color1;
                dgv[i, 7].Style.BackColor = color1;
                dgv[i, 3].ReadOnly = true;
                dgv[i, 7].ReadOnly = true;
                dgv[2, i].Style.BackColor = s_campo.BackColor;
                dgv[2, i].ReadOnly = true;
            }

            dgv[1, 0].Value = qtman.Alt.offset.ToString("N4", ci);
            dgv[1, 1].Value = qtman.Alt.largTacca.ToString("N4", ci);
            DataGridViewComboBoxCell dgvcbc = new DataGridViewComboBoxCell();
            dgvcbc.Items.AddRange(linetypes.ToArray());
            // With an empty list the combo gets no items and no value, instead of indexing
            // linetypes[0].
            if (linetypes.Count > 0)
            {
                dgvcbc.Value = linetypes.Contains(qtman.Alt.layer) ? qtman.Alt.layer : linetypes[0];
            }
            dgv[1, 2] = dgvcbc;
            // Column 1 of rows 4–18 becomes checkboxes, except row 7, the title row, and row 8,
            // which gets the symbol image cell instead.
            for (int i = 4; i < 19; i++)
            {
                if (i != 7 && i != 8)
                {
                    dgv[1, i] = new DataGridViewCheckBoxCell();
                }
                else if (i == 8)
                {
                    DataGridViewImageCell dgvic = new DataGridViewImageCell();
                    dgvic.Value = FormSimboli.GetImageDaSimbolo(qtman.Alt.vx_simb);
                    dgvic.Tag = qtman.Alt.vx_simb;
                    dgv[1, 8] = dgvic;
                }
            }
            dgv[1, 4].Value = (qtman.Alt.liv_dq == 0 ? false : true);
            dgv[1, 5].Value = (qtman.Alt.liv_ll == 0 ? false : true);
            dgv[1, 6].Value = (qtman.Alt.liv_pend == 0 ? false : true);
            dgv[1, 9].Value = (qtman.Alt.vx_prog == 0 ? false : true);
            dgv[1, 10].Value = (qtman.Alt.vx_quota == 0 ? false : true);
            dgv[1, 11].Value = (qtman.Alt.vx_pendEnt == 0 ? false : true);
            dgv[1, 12].Value = (qtman.Alt.vx_pendUsc == 0 ? false : true);
            dgv[1, 13].Value = (qtman.Alt.vx_varPend == 0 ? false : true);
            dgv[1, 14].Value = (qtman.Alt.vx_r == 0 ? false : true);
            dgv[1, 15].Value = (qtman.Alt.vx_tang == 0 ? false : true);
            dgv[1, 16].Value = (qtman.Alt.vx_freccia == 0 ? false : true);
            dgv[1, 17].Value = (qtman.Alt.vx_progi_curva == 0 ? false : true);
            dgv[1, 18].Value = (qtman.Alt.vx_progf_curva == 0 ? false : true);

            dgv[2, 4].Value = qtman.Alt.liv_dqt;
            dgv[2, 5].Value = qtman.Alt.liv_llt;
            dgv[2, 6].Value = qtman.Alt.liv_pendt;
            // Row 8's column 2 is locked like rows 0–2, because the symbol row has no label text.
            dgv[2, 8].Style.BackColor = s_campo.BackColor;
            dgv[2, 8].ReadOnly = true;
            dgv[2, 9].Value = qtman.Alt.vx_progt;
            dgv[2, 10].Value = qtman.Alt.vx_quotat;
            dgv[2, 11].Value = qtman.Alt.vx_pendEntt;
            dgv[2, 12].Value = qtman.Alt.vx_pendUsct;
            dgv[2, 13].Value = qtman.Alt.vx_varPendt;
            dgv[2, 14].Value = qtman.Alt.vx_rt;
            dgv[2, 15].Value = qtman.Alt.vx_tangt;
            dgv[2, 16].Value = qtman.Alt.vx_frecciat;
            dgv[2, 17].Value = qtman.Alt.vx_progi_curvat;
            dgv[2, 18].Value = qtman.Alt.vx_progf_curvat;

            dgv.AutoResizeColumns();
        }

        /// <summary>
        /// Six rows, all edited in column 1: a line-type combo, a distance formatted as N4, and
        /// four prefix strings that EditAllTr limits to 63 characters.
        /// </summary>
        private void InitAllTr()
        {
            int altezza = dgv.Height / 6;
            dgv.RowTemplate.MinimumHeight = altezza - 1;
            dgv.ColumnCount = 2;
            dgv.RowCount = 6;

            dgv.Columns[0].DefaultCellStyle = s_campo;
            dgv.Columns[0].ReadOnly = true;
            dgv.Columns[1].DefaultCellStyle = s_value;

            dgv[0, 0].Value = diz.TrMsg("Tipo linea");
            dgv[0, 1].Value = diz.TrMsg("Distanza di troncamento");
            dgv[0, 2].Value = diz.TrMsg("Sigla raggio rettifilo");
            dgv[0, 3].Value = diz.TrMsg("Sigla raggio arco");
            dgv[0, 4].Value = diz.TrMsg("Sigla parametro A clotoide");
            dgv[0, 5].Value = diz.TrMsg("Sigla sviluppo parabole");

            DataGridViewComboBoxCell dgvcbc = new DataGridViewComboBoxCell();
            dgvcbc.FlatStyle = FlatStyle.Flat;
            dgvcbc.Items.AddRange(linetypes.ToArray());
            dgv[1, 0] = dgvcbc;
            // Falls back to the first line type when the stored name is not among the combo items.
            dgv[1, 0].Value = linetypes.Contains(qtman.Tr.it_tipolinea) ? qtman.Tr.it_tipolinea : linetypes[0];
            dgv[1, 1].Value = qtman.Tr.it_trunc_len.ToString("N4", ci);
            dgv[1, 2].Value = qtman.Tr.it_rettRadius_prefix;
            dgv[1, 3].Value = qtman.Tr.it_arcRadius_prefix;
            dgv[1, 4].Value = qtman.Tr.it_clotA_prefix;
            dgv[1, 5].Value = qtman.Tr.it_parLen_prefix;
        }

        /// <summary>
        /// Parses and stores column 1 edits for the three PA_* layouts; any other column is
        /// accepted untouched. It returns 1 to accept and 0 to have the caller cancel. The row
        /// tests mirror the Init builders, and a mismatch would write to the wrong member or cast
        /// the wrong type.
        /// </summary>
        private int EditPolasse(ELEMENT tipo, int col, int row, object valore)
        {
            if (col != 1)
            {
                // nulla da fare
                return 1;
            }
            if (tipo == ELEMENT.PA_VERTICI)
            {
                // Validating the image cell passes an image, so the string test skips it.
                // ButtonSimboli_DbClick calls here with the symbol text instead.
                if (row == 0 && valore is string)
                {
                    qtman.Tr.pa_vert_simb = (string)valore;
                }
                else if (row == 1)
                {
                    // An empty text cell is formatted as an empty string, so clearing the prefix
                    // passes the length check and stores "".
                    string nuovoval = (string)valore;
                    // Prefixes use the default limit of 10 characters.
                    if (this.VerStringLen(nuovoval) == 0)
                    {
                        return 0;
                    }
                    qtman.Tr.pa_vert_prefisso = nuovoval;
                }
                else if (row == 2)
                {
                    int v = 0;
                    // A failed parse returns 0 before NI_vx_polasse is touched. For example, "12a"
                    // is refused and "12" stores 12.
                    if (!int.TryParse((string)valore, out v))
                    {
                        return 0;
                    }
                    qtman.NI_vx_polasse = v;
                }
                else if (row > 2)
                {
                    // Rows 3–5 are checkboxes, so valore is a bool here: true becomes 1 and false
                    // becomes 0.
                    int v = ((bool)valore == true ? 1 : 0);
                    if (row == 3)
                    {
                        qtman.Tr.pa_vert_primo_pt = v;
                    }
                    else if (row == 4)
                    {
                        qtman.Tr.pa_vert_ultimo_pt = v;
                    }
                    else if (row == 5)
                    {
                        qtman.Tr.pa_vert_tab_coord = v;
                    }
                }
            }
            else if (tipo == ELEMENT.PA_TANGENTI)
            {
                double v = 0;
                if (row == 0)
                {
                    qtman.Tr.pa_tg_tipolinea = (string)valore;
                }
                else if (row == 1)
                {
                    // Accepts the N4 text that InitPolasseTangenti produced. For example,
                    // "1,250.0000" parses to 1250 with the en-US culture.
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qtman.Tr.pa_tg_estensione = v;
                }
                else if (row == 2)
                {
                    qtman.Tr.pa_tg_punti_tan = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 3 && valore is string)
                {
                    qtman.Tr.pa_tg_simb = (string)valore;
                }
                else if (row == 4)
                {
                    qtman.Tr.pa_tg_quota_prog = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 5)
                {
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qtman.Tr.pa_tg_progi = v;
                }
            }
            else if (tipo == ELEMENT.PA_QUOTA)
            {
                double v = 0;
                if (row == 0)
                {
                    qtman.Tr.pa_quota_ang_vert = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 1)
                {
                    // This overload parses with the current culture, matching how the PA_QUOTA
                    // cells were filled with plain doubles rather than ci text.
                    if (!double.TryParse((string)valore, out v))
                    {
                        return 0;
                    }
                    qtman.Tr.pa_quota_sco_ang_vert = v;
                }
                else if (row == 2)
                {
                    qtman.Tr.pa_quota_tangenti = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 3)
                {
                    qtman.Tr.pa_quota_rettifili = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 4)
                {
                    if (!double.TryParse((string)valore, out v))
                    {
                        return 0;
                    }
                    qtman.Tr.pa_quota_sco_tanvert = v;
                }
                else if (row == 5)
                {
                    qtman.Tr.pa_quota_dist_vert = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 6)
                {
                    if (!double.TryParse((string)valore, out v))
                    {
                        return 0;
                    }
                    qtman.Tr.pa_quota_sco_dist_vert = v;
                }
            }
            return 1;
        }
        /// <summary>
        /// Handles RET_DIS and RET_TAB. Column 1 is a checkbox flag and column 2 a label; column 0
        /// is accepted unchanged.
        /// </summary>
        private int EditRettifilo(ELEMENT tipo, int col, int row, object valore)
        {
            if (col == 0)
            {
                // nulla da fare
                return 1;
            }
            // The length check runs before the kind and row are tested, so every label cell
            // refuses an 11-character string and qtman.Ret keeps the old text.
            if (col == 2 && this.VerStringLen((string)valore) == 0)
            {
                return 0;
            }
            if (tipo == ELEMENT.RET_DIS)
            {
                if (row == 0)
                {
                    if (col == 1)
                    {
                        qtman.Ret.d_l = ((bool)valore == true ? 1 : 0);
                    }
                    else if (col == 2)
                    {
                        qtman.Ret.d_lt = (string)valore;
                    }
                }
                else if (row == 1)
                {
                    if (col == 1)
                    {
                        qtman.Ret.d_ang = ((bool)valore == true ? 1 : 0);
                    }
                    else if (col == 2)
                    {
                        qtman.Ret.d_angt = (string)valore;
                    }
                }
            }
            else if (tipo == ELEMENT.RET_TAB)
            {
                if (row == 0)
                {
                    // In RET_TAB any column other than 1 that reaches this point is column 2, so
                    // the else branch stores the label.
                    if (col == 1)
                    {
                        qtman.Ret.t_l = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Ret.t_lt = (string)valore;
                    }
                }
                else if (row == 1)
                {
                    if (col == 1)
                    {
                        qtman.Ret.t_ang = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Ret.t_angt = (string)valore;
                    }
                }
                else if (row == 2)
                {
                    if (col == 1)
                    {
                        qtman.Ret.t_xi = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Ret.t_xit = (string)valore;
                    }
                }
                else if (row == 3)
                {
                    if (col == 1)
                    {
                        qtman.Ret.t_yi = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Ret.t_yit = (string)valore;
                    }
                }
                else if (row == 4)
                {
                    if (col == 1)
                    {
                        qtman.Ret.t_xf = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Ret.t_xft = (string)valore;
                    }
                }
                else if (row == 5)
                {
                    if (col == 1)
                    {
                        qtman.Ret.t_yf = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Ret.t_yft = (string)valore;
                    }
                }
            }
            return 1;
        }
        /// <summary>
        /// Stores edits for the five ARC_* layouts, following the same row order as InitArco.
        /// Numeric cells are parsed with ci, checkboxes become 1 or 0, and labels or prefixes are
        /// limited by VerStringLen. It returns 0 only from a failed parse or length check.
        /// </summary>
        private int EditArco(ELEMENT tipo, int col, int row, object valore)
        {
            if (col == 0)
            {
                // nulla da fare
                return 1;
            }
            if (tipo == ELEMENT.ARC_CENTRO)
            {
                // As in EditPolasse, the image cell's own validation is skipped by the string
                // test, and the picker path supplies the text.
                if (row == 0 && valore is string)
                {
                    qtman.Arc.c_simb = (string)valore;
                }
                else if (row == 1)
                {
                    qtman.Arc.c_tabc = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 2)
                {
                    // A prefix over 10 characters shows the warning and is refused before
                    // c_prefisso changes.
                    string val = (string)valore;
                    if (this.VerStringLen(val) == 0)
                    {
                        return 0;
                    }
                    qtman.Arc.c_prefisso = val;
                }
                else if (row == 3)
                {
                    int v = 0;
                    if (!int.TryParse((string)valore, out v))
                    {
                        return 0;
                    }
                    qtman.NI_Arc_Cen = v;
                }
            }
            else if (tipo == ELEMENT.ARC_RAGGIO)
            {
                double v = 0;
                if (row == 0)
                {
                    qtman.Arc.r_qrag = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 1)
                {
                    // All ARC_RAGGIO values use the ci culture with thousands allowed, matching
                    // the N4 text InitArco wrote.
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qtman.Arc.r_sco_qrag = v;
                }
                else if (row == 2)
                {
                    qtman.Arc.r_qac = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 3)
                {
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qtman.Arc.r_sco_qac = v;
                }
                else if (row == 4)
                {
                    qtman.Arc.r_tipolinea = (string)valore;
                }
                else if (row == 5)
                {
                    qtman.Arc.r_ab_tror = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 6)
                {
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qtman.Arc.r_tror = v;
                }
            }
            else if (tipo == ELEMENT.ARC_TANGENTI)
            {
                double v = 0;
                if (row == 0)
                {
                    qtman.Arc.t_qtang = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 1)
                {
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qtman.Arc.t_sco_qtang = v;
                }
                else if (row == 2)
                {
                    qtman.Arc.t_qat = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 3)
                {
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qtman.Arc.t_sco_qat = v;
                }
                else if (row == 4)
                {
                    qtman.Arc.t_tipolinea = (string)valore;
                }
                else if (row == 5)
                {
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qtman.Arc.t_estensione = v;
                }
            }
            else if (tipo == ELEMENT.ARC_DIS)
            {
                // The check runs once for every column 2 cell, before the row is tested.
                if (col == 2 && this.VerStringLen((string)valore) == 0)
                {
                    return 0;
                }
                if (row == 0)
                {
                    if (col == 1)
                    {
                        qtman.Arc.dis_r = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.dis_rt = (string)valore;
                    }
                }
                else if (row == 1)
                {
                    if (col == 1)
                    {
                        qtman.Arc.dis_ac = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.dis_act = (string)valore;
                    }
                }
                else if (row == 2)
                {
                    if (col == 1)
                    {
                        qtman.Arc.dis_t = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.dis_tt = (string)valore;
                    }
                }
                else if (row == 3)
                {
                    if (col == 1)
                    {
                        qtman.Arc.dis_s = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.dis_st = (string)valore;
                    }
                }
                else if (row == 4)
                {
                    if (col == 1)
                    {
                        qtman.Arc.dis_f = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.dis_ft = (string)valore;
                    }
                }
                else if (row == 5)
                {
                    if (col == 1)
                    {
                        qtman.Arc.dis_corda = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.dis_cordat = (string)valore;
                    }
                }
            }
            else if (tipo == ELEMENT.ARC_TAB)
            {
                if (col == 2 && this.VerStringLen((string)valore) == 0)
                {
                    return 0;
                }
                if (row == 0)
                {
                    if (col == 1)
                    {
                        qtman.Arc.tab_r = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.tab_rt = (string)valore;
                    }
                }
                else if (row == 1)
                {
                    if (col == 1)
                    {
                        qtman.Arc.tab_ac = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.tab_act = (string)valore;
                    }
                }
                else if (row == 2)
                {
                    if (col == 1)
                    {
                        qtman.Arc.tab_t = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.tab_tt = (string)valore;
                    }
                }
                else if (row == 3)
                {
                    if (col == 1)
                    {
                        qtman.Arc.tab_s = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.tab_st = (string)valore;
                    }
                }
                else if (row == 4)
                {
                    if (col == 1)
                    {
                        qtman.Arc.tab_f = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.tab_ft = (string)valore;
                    }
                }
                else if (row == 5)
                {
                    if (col == 1)
                    {
                        qtman.Arc.tab_corda = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.tab_cordat = (string)valore;
                    }
                }
                else if (row == 6)
                {
                    if (col == 1)
                    {
                        qtman.Arc.tab_H = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.tab_Ht = (string)valore;
                    }
                }
                else if (row == 7)
                {
                    if (col == 1)
                    {
                        qtman.Arc.tab_v1 = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.tab_v1t = (string)valore;
                    }
                }
                else if (row == 8)
                {
                    if (col == 1)
                    {
                        qtman.Arc.tab_f20m = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Arc.tab_f20mt = (string)valore;
                    }
                }
                else if (row == 9)
                {
                    // Row 9 is the reference combo, and only column 1 carries data. Its column 2
                    // cell is locked and never stored.
                    if (col == 1)
                    {
                        // azzero prima
                        qtman.Arc.tab_rifc = 0;
                        // Clearing all three first leaves exactly one flag set after each edit,
                        // which is the state InitArco reads back into a single combo choice.
                        qtman.Arc.tab_rifn = 0;
                        qtman.Arc.tab_rifv = 0;
                        // combo box
                        string val = (string)valore;
                        // Compares against the translated texts, so the dictionary must be the
                        // same one InitArco used. Any text other than the first two choices,
                        // including "Al vertice", sets tab_rifv.
                        if (val == diz.TrMsg("Nessuno"))
                        {
                            qtman.Arc.tab_rifn = 1;
                        }
                        else if (val == diz.TrMsg("Al centro"))
                        {
                            qtman.Arc.tab_rifc = 1;
                        }
                        else
                        {
                            qtman.Arc.tab_rifv = 1;
                        }
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// Stores edits for the CLO_* and PAR_* layouts. The YM and TANGENTI kinds share code
        /// through a variable that points at Clo or Par. The DIS and TAB kinds write each family's
        /// members directly, row by row as InitCurva laid them out.
        /// </summary>
        private int EditCurva(ELEMENT tipo, int col, int row, object valore)
        {
            if (col == 0)
            {
                // nulla da fare
                return 1;
            }
            if (tipo == ELEMENT.CLO_YM || tipo == ELEMENT.PAR_YM)
            {
                // qa is taken from Clo or Par by kind and assigned back at the end, so the shared
                // row code lands its result in the member it came from.
                C6_MGD qa = (tipo == ELEMENT.CLO_YM ? qtman.Clo : qtman.Par);

                double v = 0;
                if (row == 0)
                {
                    qa.ym_qy = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 1)
                {
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qa.ym_sco_qy = v;
                }
                else if (row == 2)
                {
                    qa.ym_qa = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 3)
                {
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qa.ym_sco_qa = v;
                }
                else if (row == 4)
                {
                    qa.ym_tipolinea = (string)valore;
                }
                else if (row == 5)
                {
                    qa.ym_ab_dtroy = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 6)
                {
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qa.ym_dtroy = v;
                }

                // The write-back happens only on the success path. A failed parse returns 0 before
                // reaching it, so qtman is assigned only after a value has been accepted.
                if (tipo == ELEMENT.CLO_YM)
                {
                    qtman.Clo = qa;
                }
                else
                {
                    qtman.Par = qa;
                }
            }
            else if (tipo == ELEMENT.CLO_TANGENTI || tipo == ELEMENT.PAR_TANGENTI)
            {
                C6_MGD qa = (tipo == ELEMENT.CLO_TANGENTI ? qtman.Clo : qtman.Par);
                double v = 0;
                if (row == 0)
                {
                    qa.tg_qtang = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 1)
                {
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qa.tg_sco_qtang = v;
                }
                else if (row == 2)
                {
                    qa.tg_qat = ((bool)valore == true ? 1 : 0);
                }
                else if (row == 3)
                {
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qa.tg_sco_qat = v;
                }
                else if (row == 4)
                {
                    qa.tg_tipolinea = (string)valore;
                }
                else if (row == 5)
                {
                    if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                    {
                        return 0;
                    }
                    qa.tg_estt = v;
                }

                if (tipo == ELEMENT.CLO_TANGENTI)
                {
                    qtman.Clo = qa;
                }
                else
                {
                    qtman.Par = qa;
                }
            }
            else if (tipo == ELEMENT.CLO_DIS)
            {
                // Column 2 labels of CLO_DIS are refused above 10 characters before any member is
                // touched.
                if (col == 2 && this.VerStringLen((string)valore) == 0)
                {
                    return 0;
                }
                if (row == 0)
                {
                    if (col == 1)
                    {
                        qtman.Clo.q_qn = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.q_qnt = (string)valore;
                    }
                }
                else if (row == 1)
                {
                    if (col == 1)
                    {
                        qtman.Clo.q_qa = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.q_qat = (string)valore;
                    }
                }
                else if (row == 2)
                {
                    if (col == 1)
                    {
                        qtman.Clo.q_ql = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.q_qlt = (string)valore;
                    }
                }
                else if (row == 3)
                {
                    if (col == 1)
                    {
                        qtman.Clo.q_qaf = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.q_qaft = (string)valore;
                    }
                }
                else if (row == 4)
                {
                    if (col == 1)
                    {
                        qtman.Clo.q_qs = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.q_qst = (string)valore;
                    }
                }
            }
            else if (tipo == ELEMENT.PAR_DIS)
            {
                if (col == 2 && this.VerStringLen((string)valore) == 0)
                {
                    return 0;
                }
                if (row == 0)
                {
                    if (col == 1)
                    {
                        qtman.Par.q_qa = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.q_qat = (string)valore;
                    }
                }
                else if (row == 1)
                {
                    if (col == 1)
                    {
                        qtman.Par.q_ql = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.q_qlt = (string)valore;
                    }
                }
                else if (row == 2)
                {
                    if (col == 1)
                    {
                        qtman.Par.q_qaf = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.q_qaft = (string)valore;
                    }
                }
                else if (row == 3)
                {
                    if (col == 1)
                    {
                        qtman.Par.q_qs = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.q_qst = (string)valore;
                    }
                }
            }
            else if (tipo == ELEMENT.CLO_TAB)
            {
                // Same 10-character label limit. Row 14 below stores only its checkbox, because
                // its column 2 cell is locked.
                if (col == 2 && this.VerStringLen((string)valore) == 0)
                {
                    return 0;
                }
                if (row == 0)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_tn = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_tnt = (string)valore;
                    }
                }
                else if (row == 1)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_ta = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_tat = (string)valore;
                    }
                }
                else if (row == 2)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_tl = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_tlt = (string)valore;
                    }
                }
                else if (row == 3)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_taf = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_taft = (string)valore;
                    }
                }
                else if (row == 4)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_ts = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_tst = (string)valore;
                    }
                }
                else if (row == 5)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_ttl = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_ttlt = (string)valore;
                    }
                }
                else if (row == 6)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_ttc = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_ttct = (string)valore;
                    }
                }
                else if (row == 7)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_tx = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_txt = (string)valore;
                    }
                }
                else if (row == 8)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_ty = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_tyt = (string)valore;
                    }
                }
                else if (row == 9)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_txm = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_txmt = (string)valore;
                    }
                }
                else if (row == 10)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_tr = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_trt = (string)valore;
                    }
                }
                else if (row == 11)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_tf = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_tft = (string)valore;
                    }
                }
                else if (row == 12)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_tt = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_ttt = (string)valore;
                    }
                }
                else if (row == 13)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_tc = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Clo.tab_tct = (string)valore;
                    }
                }
                else if (row == 14)
                {
                    if (col == 1)
                    {
                        qtman.Clo.tab_rif = ((bool)valore == true ? 1 : 0);
                    }
                }
            }
            else if (tipo == ELEMENT.PAR_TAB)
            {
                // Same label limit for PAR_TAB. Row 11 stores only its checkbox, matching its
                // locked column 2 cell.
                if (col == 2 && this.VerStringLen((string)valore) == 0)
                {
                    return 0;
                }
                if (row == 0)
                {
                    if (col == 1)
                    {
                        qtman.Par.tab_ta = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.tab_tat = (string)valore;
                    }
                }
                else if (row == 1)
                {
                    if (col == 1)
                    {
                        qtman.Par.tab_tl = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.tab_tlt = (string)valore;
                    }
                }
                else if (row == 2)
                {
                    if (col == 1)
                    {
                        qtman.Par.tab_taf = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.tab_taft = (string)valore;
                    }
                }
                else if (row == 3)
                {
                    if (col == 1)
                    {
                        qtman.Par.tab_ts = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.tab_tst = (string)valore;
                    }
                }
                else if (row == 4)
                {
                    if (col == 1)
                    {
                        qtman.Par.tab_tr = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.tab_trt = (string)valore;
                    }
                }
                else if (row == 5)
                {
                    if (col == 1)
                    {
                        qtman.Par.tab_ttl = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.tab_ttlt = (string)valore;
                    }
                }
                else if (row == 6)
                {
                    if (col == 1)
                    {
                        qtman.Par.tab_ttc = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.tab_ttct = (string)valore;
                    }
                }
                else if (row == 7)
                {
                    if (col == 1)
                    {
                        qtman.Par.tab_txi = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.tab_txit = (string)valore;
                    }
                }
                else if (row == 8)
                {
                    if (col == 1)
                    {
                        qtman.Par.tab_tyi = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.tab_tyit = (string)valore;
                    }
                }
                else if (row == 9)
                {
                    if (col == 1)
                    {
                        qtman.Par.tab_tx = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.tab_txt = (string)valore;
                    }
                }
                else if (row == 10)
                {
                    if (col == 1)
                    {
                        qtman.Par.tab_ty = ((bool)valore == true ? 1 : 0);
                    }
                    else
                    {
                        qtman.Par.tab_tyt = (string)valore;
                    }
                }
                else if (row == 11)
                {
                    if (col == 1)
                    {
                        qtman.Par.tab_rif = ((bool)valore == true ? 1 : 0);
                    }
                }
            }
            return 1;
        }
        /// <summary>
        /// Stores edits for the ALT layout. Rows 0–2 are parsed or taken as text in column 1. Row 8
        /// takes the symbol from the picker. Rows 4–6 and 9–18 are checkbox/label pairs. The title
        /// rows 3 and 7 match no branch and return 1.
        /// </summary>
        private int EditAltimetria(int col, int row, object valore)
        {
            if (col == 0)
            {
                // nulla da fare
                return 1;
            }
            // Labels in column 2 are limited to 10 characters for every row.
            if (col == 2 && this.VerStringLen((string)valore) == 0)
            {
                return 0;
            }
            // Rows 0 and 1 go through the ci parse with thousands allowed, so the N4 text
            // InitAltimetria wrote parses back unchanged.
            if (row == 0 && col == 1)
            {
                double v = 0;
                if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                {
                    return 0;
                }
                qtman.Alt.offset = v;
            }
            else if (row == 1 && col == 1)
            {
                double v = 0;
                if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                {
                    return 0;
                }
                qtman.Alt.largTacca = v;
            }
            else if (row == 2 && col == 1)
            {
                // The combo only offers line-type names, so the chosen text is stored as is.
                qtman.Alt.layer = (string)valore;
            }
            else if (row == 8 && col == 1 && valore is string)
            {
                // Needs both column 1 and a string, so validating the image cell (which passes an
                // image) changes nothing. The picker path passes the symbol text.
                qtman.Alt.vx_simb = (string)valore;
            }
            else if (row == 4)
            {
                if (col == 1)
                {
                    qtman.Alt.liv_dq = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.liv_dqt = (string)valore;
                }
            }
            else if (row == 5)
            {
                if (col == 1)
                {
                    qtman.Alt.liv_ll = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.liv_llt = (string)valore;
                }
            }
            else if (row == 6)
            {
                if (col == 1)
                {
                    qtman.Alt.liv_pend = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.liv_pendt = (string)valore;
                }
            }
            else if (row == 9)
            {
                if (col == 1)
                {
                    qtman.Alt.vx_prog = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.vx_progt = (string)valore;
                }
            }
            else if (row == 10)
            {
                if (col == 1)
                {
                    qtman.Alt.vx_quota = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.vx_quotat = (string)valore;
                }
            }
            else if (row == 11)
            {
                if (col == 1)
                {
                    qtman.Alt.vx_pendEnt = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.vx_pendEntt = (string)valore;
                }
            }
            else if (row == 12)
            {
                if (col == 1)
                {
                    qtman.Alt.vx_pendUsc = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.vx_pendUsct = (string)valore;
                }
            }
            else if (row == 13)
            {
                if (col == 1)
                {
                    qtman.Alt.vx_varPend = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.vx_varPendt = (string)valore;
                }
            }
            else if (row == 14)
            {
                if (col == 1)
                {
                    qtman.Alt.vx_r = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.vx_rt = (string)valore;
                }
            }
            else if (row == 15)
            {
                if (col == 1)
                {
                    qtman.Alt.vx_tang = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.vx_tangt = (string)valore;
                }
            }
            else if (row == 16)
            {
                if (col == 1)
                {
                    qtman.Alt.vx_freccia = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.vx_frecciat = (string)valore;
                }
            }
            else if (row == 17)
            {
                if (col == 1)
                {
                    qtman.Alt.vx_progi_curva = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.vx_progi_curvat = (string)valore;
                }
            }
            else if (row == 18)
            {
                if (col == 1)
                {
                    qtman.Alt.vx_progf_curva = ((bool)valore == true ? 1 : 0);
                }
                else
                {
                    qtman.Alt.vx_progf_curvat = (string)valore;
                }
            }

            return 1;
        }
        /// <summary>
        /// Stores column 1 edits for ALLTR. Row 0 is the line type, row 1 a distance parsed with
        /// ci, and rows 2–5 are prefixes. Other columns are accepted untouched.
        /// </summary>
        private int EditAllTr(int col, int row, object valore)
        {
            if (col != 1)
            {
                // nulla da fare
                return 1;
            }
            if (row == 0)
            {
                qtman.Tr.it_tipolinea = (string)valore;
            }
            else if (row == 1)
            {
                double v = 0;
                if (!double.TryParse((string)valore, NumberStyles.Float | NumberStyles.AllowThousands, ci, out v))
                {
                    return 0;
                }
                qtman.Tr.it_trunc_len = v;
            }
            else
            {
                // Prefix rows allow up to 63 characters instead of the default 10, so 63
                // characters pass and 64 are refused with the warning.
                if (this.VerStringLen((string)valore, 63) == 0)
                {
                    return 0;
                }
                if (row == 2)
                {
                    qtman.Tr.it_rettRadius_prefix = (string)valore;
                }
                else if (row == 3)
                {
                    qtman.Tr.it_arcRadius_prefix = (string)valore;
                }
                else if (row == 4)
                {
                    qtman.Tr.it_clotA_prefix = (string)valore;
                }
                else if (row == 5)
                {
                    qtman.Tr.it_parLen_prefix = (string)valore;
                }
            }

            return 1;
        }
        /// <summary>
        /// Returns 1 to accept and 0 to refuse, matching the Edit* routines. A warning box explains
        /// the refusal, since the cell will otherwise just stay in edit mode. With the default of
        /// 10, a 10-character string passes and an 11-character one fails (the buffers keep a null).
        /// </summary>
        private int VerStringLen(string val, int maxLen = 10)
        {
            if (val.Length > maxLen)
            {
                // The message joins two translated pieces around the limit. For a limit of 63 it
                // reads the first piece, then "63", then the second.
                MessageBox.Show(null, diz.TrMsg("La stringa può aver al massimo ") + maxLen.ToString() + diz.TrMsg(" caratteri!"),
                                             "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
            return 1;
        }
    }
}
