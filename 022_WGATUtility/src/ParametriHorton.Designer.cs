namespace WGATUtility
{
    partial class ParametriHorton
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametriHorton));
            this.dataGridViewHorton = new System.Windows.Forms.DataGridView();
            this.ordine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.N_elem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.L_m = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.S_m = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripHorton = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCopia = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemIncolla = new System.Windows.Forms.ToolStripMenuItem();
            this.aggiungiRigaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.b_CalcHortonParam = new System.Windows.Forms.Button();
            this.dataGridViewResults = new System.Windows.Forms.DataGridView();
            this.ordineResRb = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RB_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ordineResRLRA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RL_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RA_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripResults = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCopia2 = new System.Windows.Forms.ToolStripMenuItem();
            this.l_arrow = new System.Windows.Forms.Label();
            this.l_RBm = new System.Windows.Forms.Label();
            this.l_RLm = new System.Windows.Forms.Label();
            this.l_RAm = new System.Windows.Forms.Label();
            this.b_accetta = new System.Windows.Forms.Button();
            this.b_selectStrhaler = new System.Windows.Forms.Button();
            this.L_ord_max = new System.Windows.Forms.Label();
            this.rb_Smanual = new System.Windows.Forms.RadioButton();
            this.rb_Sauto = new System.Windows.Forms.RadioButton();
            this.b_Sauto = new System.Windows.Forms.Button();
            this.ck_calc = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHorton)).BeginInit();
            this.contextMenuStripHorton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResults)).BeginInit();
            this.contextMenuStripResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewHorton
            // 
            this.dataGridViewHorton.AllowUserToAddRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewHorton.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewHorton.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewHorton.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ordine,
            this.N_elem,
            this.L_m,
            this.S_m});
            this.dataGridViewHorton.ContextMenuStrip = this.contextMenuStripHorton;
            this.dataGridViewHorton.Location = new System.Drawing.Point(0, 41);
            this.dataGridViewHorton.Name = "dataGridViewHorton";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewHorton.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewHorton.RowHeadersVisible = false;
            this.dataGridViewHorton.RowHeadersWidth = 6;
            this.dataGridViewHorton.Size = new System.Drawing.Size(505, 190);
            this.dataGridViewHorton.TabIndex = 0;
            this.dataGridViewHorton.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.selCell);
            this.dataGridViewHorton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewHorton_KeyDown);
            // 
            // ordine
            // 
            this.ordine.HeaderText = "Ordine";
            this.ordine.Name = "ordine";
            this.ordine.ReadOnly = true;
            this.ordine.Width = 125;
            // 
            // N_elem
            // 
            this.N_elem.HeaderText = "Numero Aste";
            this.N_elem.Name = "N_elem";
            this.N_elem.Width = 125;
            // 
            // L_m
            // 
            this.L_m.HeaderText = "Lunghezza Media [km]";
            this.L_m.Name = "L_m";
            this.L_m.Width = 125;
            // 
            // S_m
            // 
            this.S_m.HeaderText = "Superficie Media [kmq]";
            this.S_m.Name = "S_m";
            this.S_m.Width = 125;
            // 
            // contextMenuStripHorton
            // 
            this.contextMenuStripHorton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCopia,
            this.toolStripMenuItemIncolla,
            this.aggiungiRigaToolStripMenuItem});
            this.contextMenuStripHorton.Name = "contextMenuStripHorton";
            this.contextMenuStripHorton.Size = new System.Drawing.Size(150, 70);
            // 
            // toolStripMenuItemCopia
            // 
            this.toolStripMenuItemCopia.Name = "toolStripMenuItemCopia";
            this.toolStripMenuItemCopia.Size = new System.Drawing.Size(149, 22);
            this.toolStripMenuItemCopia.Text = "Copia";
            this.toolStripMenuItemCopia.Click += new System.EventHandler(this.toolStripMenuItemCopia_Click);
            // 
            // toolStripMenuItemIncolla
            // 
            this.toolStripMenuItemIncolla.Name = "toolStripMenuItemIncolla";
            this.toolStripMenuItemIncolla.Size = new System.Drawing.Size(149, 22);
            this.toolStripMenuItemIncolla.Text = "Incolla";
            this.toolStripMenuItemIncolla.Click += new System.EventHandler(this.toolStripMenuItemIncolla_Click);
            // 
            // aggiungiRigaToolStripMenuItem
            // 
            this.aggiungiRigaToolStripMenuItem.Name = "aggiungiRigaToolStripMenuItem";
            this.aggiungiRigaToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.aggiungiRigaToolStripMenuItem.Text = "Aggiungi Riga";
            this.aggiungiRigaToolStripMenuItem.Click += new System.EventHandler(this.aggiungiRigaToolStripMenuItem_Click_1);
            // 
            // b_CalcHortonParam
            // 
            this.b_CalcHortonParam.Location = new System.Drawing.Point(12, 260);
            this.b_CalcHortonParam.Name = "b_CalcHortonParam";
            this.b_CalcHortonParam.Size = new System.Drawing.Size(210, 28);
            this.b_CalcHortonParam.TabIndex = 1;
            this.b_CalcHortonParam.Text = "CALCOLA PARAMETRI DI HORTON";
            this.b_CalcHortonParam.UseVisualStyleBackColor = true;
            this.b_CalcHortonParam.Click += new System.EventHandler(this.b_CalcHortonParam_Click);
            // 
            // dataGridViewResults
            // 
            this.dataGridViewResults.AllowUserToAddRows = false;
            this.dataGridViewResults.AllowUserToDeleteRows = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewResults.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ordineResRb,
            this.RB_col,
            this.ordineResRLRA,
            this.RL_col,
            this.RA_col});
            this.dataGridViewResults.ContextMenuStrip = this.contextMenuStripResults;
            this.dataGridViewResults.Location = new System.Drawing.Point(0, 294);
            this.dataGridViewResults.Name = "dataGridViewResults";
            this.dataGridViewResults.ReadOnly = true;
            this.dataGridViewResults.RowHeadersVisible = false;
            this.dataGridViewResults.RowHeadersWidth = 6;
            this.dataGridViewResults.Size = new System.Drawing.Size(505, 158);
            this.dataGridViewResults.TabIndex = 2;
            this.dataGridViewResults.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.selCell2);
            // 
            // ordineResRb
            // 
            this.ordineResRb.HeaderText = "Ordine (RB)";
            this.ordineResRb.Name = "ordineResRb";
            this.ordineResRb.ReadOnly = true;
            // 
            // RB_col
            // 
            this.RB_col.HeaderText = "Rapporto di biforcazione (RB)";
            this.RB_col.Name = "RB_col";
            this.RB_col.ReadOnly = true;
            // 
            // ordineResRLRA
            // 
            this.ordineResRLRA.HeaderText = "Ordine (RL,RA)";
            this.ordineResRLRA.Name = "ordineResRLRA";
            this.ordineResRLRA.ReadOnly = true;
            // 
            // RL_col
            // 
            this.RL_col.HeaderText = "Rapporto delle lunghezze (RL)";
            this.RL_col.Name = "RL_col";
            this.RL_col.ReadOnly = true;
            // 
            // RA_col
            // 
            this.RA_col.HeaderText = "Rapporto delle aree (RA)";
            this.RA_col.Name = "RA_col";
            this.RA_col.ReadOnly = true;
            // 
            // contextMenuStripResults
            // 
            this.contextMenuStripResults.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCopia2});
            this.contextMenuStripResults.Name = "contextMenuStripResults";
            this.contextMenuStripResults.Size = new System.Drawing.Size(106, 26);
            // 
            // toolStripMenuItemCopia2
            // 
            this.toolStripMenuItemCopia2.Name = "toolStripMenuItemCopia2";
            this.toolStripMenuItemCopia2.Size = new System.Drawing.Size(105, 22);
            this.toolStripMenuItemCopia2.Text = "Copia";
            this.toolStripMenuItemCopia2.Click += new System.EventHandler(this.toolStripMenuItemCopia2_Click);
            // 
            // l_arrow
            // 
            this.l_arrow.AutoSize = true;
            this.l_arrow.Location = new System.Drawing.Point(242, 256);
            this.l_arrow.Name = "l_arrow";
            this.l_arrow.Size = new System.Drawing.Size(41, 13);
            this.l_arrow.TabIndex = 3;
            this.l_arrow.Text = "l_arrow";
            // 
            // l_RBm
            // 
            this.l_RBm.AutoSize = true;
            this.l_RBm.Location = new System.Drawing.Point(288, 237);
            this.l_RBm.Name = "l_RBm";
            this.l_RBm.Size = new System.Drawing.Size(38, 13);
            this.l_RBm.TabIndex = 3;
            this.l_RBm.Text = "l_RBm";
            // 
            // l_RLm
            // 
            this.l_RLm.AutoSize = true;
            this.l_RLm.Location = new System.Drawing.Point(288, 256);
            this.l_RLm.Name = "l_RLm";
            this.l_RLm.Size = new System.Drawing.Size(37, 13);
            this.l_RLm.TabIndex = 3;
            this.l_RLm.Text = "l_RLm";
            // 
            // l_RAm
            // 
            this.l_RAm.AutoSize = true;
            this.l_RAm.Location = new System.Drawing.Point(288, 275);
            this.l_RAm.Name = "l_RAm";
            this.l_RAm.Size = new System.Drawing.Size(38, 13);
            this.l_RAm.TabIndex = 3;
            this.l_RAm.Text = "l_RAm";
            // 
            // b_accetta
            // 
            this.b_accetta.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.b_accetta.Location = new System.Drawing.Point(449, 460);
            this.b_accetta.Name = "b_accetta";
            this.b_accetta.Size = new System.Drawing.Size(52, 23);
            this.b_accetta.TabIndex = 6;
            this.b_accetta.Text = "Esci";
            this.b_accetta.UseVisualStyleBackColor = true;
            this.b_accetta.Click += new System.EventHandler(this.b_accetta_Click);
            // 
            // b_selectStrhaler
            // 
            this.b_selectStrhaler.Location = new System.Drawing.Point(166, 7);
            this.b_selectStrhaler.Name = "b_selectStrhaler";
            this.b_selectStrhaler.Size = new System.Drawing.Size(82, 28);
            this.b_selectStrhaler.TabIndex = 7;
            this.b_selectStrhaler.Text = "Seleziona...";
            this.b_selectStrhaler.UseVisualStyleBackColor = true;
            this.b_selectStrhaler.Click += new System.EventHandler(this.b_selectStrhaler_Click);
            // 
            // L_ord_max
            // 
            this.L_ord_max.AutoSize = true;
            this.L_ord_max.Location = new System.Drawing.Point(9, 465);
            this.L_ord_max.Name = "L_ord_max";
            this.L_ord_max.Size = new System.Drawing.Size(55, 13);
            this.L_ord_max.TabIndex = 8;
            this.L_ord_max.Text = "l_ord_max";
            // 
            // rb_Smanual
            // 
            this.rb_Smanual.AutoSize = true;
            this.rb_Smanual.Location = new System.Drawing.Point(10, 13);
            this.rb_Smanual.Name = "rb_Smanual";
            this.rb_Smanual.Size = new System.Drawing.Size(148, 17);
            this.rb_Smanual.TabIndex = 9;
            this.rb_Smanual.TabStop = true;
            this.rb_Smanual.Text = "Analisi manuale di Strahler";
            this.rb_Smanual.UseVisualStyleBackColor = true;
            this.rb_Smanual.CheckedChanged += new System.EventHandler(this.rb_Smanual_CheckedChanged);
            // 
            // rb_Sauto
            // 
            this.rb_Sauto.AutoSize = true;
            this.rb_Sauto.Location = new System.Drawing.Point(268, 13);
            this.rb_Sauto.Name = "rb_Sauto";
            this.rb_Sauto.Size = new System.Drawing.Size(160, 17);
            this.rb_Sauto.TabIndex = 9;
            this.rb_Sauto.TabStop = true;
            this.rb_Sauto.Text = "Analisi automatica di Strahler";
            this.rb_Sauto.UseVisualStyleBackColor = true;
            this.rb_Sauto.CheckedChanged += new System.EventHandler(this.rb_Sauto_CheckedChanged);
            // 
            // b_Sauto
            // 
            this.b_Sauto.Location = new System.Drawing.Point(437, 7);
            this.b_Sauto.Name = "b_Sauto";
            this.b_Sauto.Size = new System.Drawing.Size(64, 28);
            this.b_Sauto.TabIndex = 7;
            this.b_Sauto.Text = "Calcola";
            this.b_Sauto.UseVisualStyleBackColor = true;
            this.b_Sauto.Click += new System.EventHandler(this.b_selectStrhaler_Click);
            // 
            // ck_calc
            // 
            this.ck_calc.AutoSize = true;
            this.ck_calc.Location = new System.Drawing.Point(12, 237);
            this.ck_calc.Name = "ck_calc";
            this.ck_calc.Size = new System.Drawing.Size(211, 17);
            this.ck_calc.TabIndex = 10;
            this.ck_calc.Text = "Usa formule di progressione geometrica";
            this.ck_calc.UseVisualStyleBackColor = true;
            // 
            // ParametriHorton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(505, 487);
            this.Controls.Add(this.ck_calc);
            this.Controls.Add(this.rb_Sauto);
            this.Controls.Add(this.rb_Smanual);
            this.Controls.Add(this.L_ord_max);
            this.Controls.Add(this.b_Sauto);
            this.Controls.Add(this.b_selectStrhaler);
            this.Controls.Add(this.l_RAm);
            this.Controls.Add(this.l_RLm);
            this.Controls.Add(this.b_accetta);
            this.Controls.Add(this.l_RBm);
            this.Controls.Add(this.l_arrow);
            this.Controls.Add(this.dataGridViewResults);
            this.Controls.Add(this.b_CalcHortonParam);
            this.Controls.Add(this.dataGridViewHorton);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ParametriHorton";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parametri di Horton";
            this.Load += new System.EventHandler(this.ParametriHorton_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHorton)).EndInit();
            this.contextMenuStripHorton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResults)).EndInit();
            this.contextMenuStripResults.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridViewHorton;
        private System.Windows.Forms.DataGridViewTextBoxColumn ordine;
        private System.Windows.Forms.DataGridViewTextBoxColumn N_elem;
        private System.Windows.Forms.DataGridViewTextBoxColumn L_m;
        private System.Windows.Forms.DataGridViewTextBoxColumn S_m;
        private System.Windows.Forms.Button b_CalcHortonParam;
        private System.Windows.Forms.DataGridView dataGridViewResults;
        private System.Windows.Forms.Label l_arrow;
        private System.Windows.Forms.Label l_RBm;
        private System.Windows.Forms.Label l_RLm;
        private System.Windows.Forms.Label l_RAm;
        private System.Windows.Forms.DataGridViewTextBoxColumn ordineResRb;
        private System.Windows.Forms.DataGridViewTextBoxColumn RB_col;
        private System.Windows.Forms.DataGridViewTextBoxColumn ordineResRLRA;
        private System.Windows.Forms.DataGridViewTextBoxColumn RL_col;
        private System.Windows.Forms.DataGridViewTextBoxColumn RA_col;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripHorton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopia;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemIncolla;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripResults;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopia2;
        private System.Windows.Forms.Button b_accetta;
        private System.Windows.Forms.Button b_selectStrhaler;
        private System.Windows.Forms.ToolStripMenuItem aggiungiRigaToolStripMenuItem;
        private System.Windows.Forms.Label L_ord_max;
        private System.Windows.Forms.RadioButton rb_Smanual;
        private System.Windows.Forms.RadioButton rb_Sauto;
        private System.Windows.Forms.Button b_Sauto;
        private System.Windows.Forms.CheckBox ck_calc;
    }
}
