namespace Quatania.Rotatorie3DApp
{
    partial class Rot3DForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rot3DForm));
            this.splitContainerGraf = new System.Windows.Forms.SplitContainer();
            this.tabControlQuoteDa = new System.Windows.Forms.TabControl();
            this.tabPageProfilo = new System.Windows.Forms.TabPage();
            this.panelColorProf = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxProf = new System.Windows.Forms.CheckBox();
            this.panelVerticiProfilo = new System.Windows.Forms.Panel();
            this.tabPagePiano = new System.Windows.Forms.TabPage();
            this.panelPagPuntiPiano = new System.Windows.Forms.Panel();
            this.panelColorPiano = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.panelPuntiInterp = new System.Windows.Forms.Panel();
            this.textBoxDiffQuota = new System.Windows.Forms.TextBox();
            this.checkBoxPianoParallelo = new System.Windows.Forms.CheckBox();
            this.checkBoxPiano = new System.Windows.Forms.CheckBox();
            this.tabPageProfRif = new System.Windows.Forms.TabPage();
            this.panelColorPendenze = new System.Windows.Forms.Panel();
            this.checkBoxPend = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panelPendenzeTras = new System.Windows.Forms.Panel();
            this.comboBoxQuoteDa = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.splitContainerGrids = new System.Windows.Forms.SplitContainer();
            this.label3 = new System.Windows.Forms.Label();
            this.panelPuntiVerifica = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxCigli = new System.Windows.Forms.ComboBox();
            this.buttonCiglioPrec = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.labelProgFinale = new System.Windows.Forms.Label();
            this.buttonCiglioSucc = new System.Windows.Forms.Button();
            this.toolStripEx1 = new ToolStripEx();
            this.toolStripButtonAggiorna = new System.Windows.Forms.ToolStripButton();
            this.Impostazioni = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEsporta = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.splitContainerGraf.Panel1.SuspendLayout();
            this.splitContainerGraf.Panel2.SuspendLayout();
            this.splitContainerGraf.SuspendLayout();
            this.tabControlQuoteDa.SuspendLayout();
            this.tabPageProfilo.SuspendLayout();
            this.tabPagePiano.SuspendLayout();
            this.panelPagPuntiPiano.SuspendLayout();
            this.tabPageProfRif.SuspendLayout();
            this.splitContainerGrids.Panel2.SuspendLayout();
            this.splitContainerGrids.SuspendLayout();
            this.toolStripEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerGraf
            // 
            this.splitContainerGraf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerGraf.Location = new System.Drawing.Point(12, 100);
            this.splitContainerGraf.Name = "splitContainerGraf";
            this.splitContainerGraf.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerGraf.Panel1
            // 
            this.splitContainerGraf.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerGraf.Panel1.Controls.Add(this.tabControlQuoteDa);
            this.splitContainerGraf.Panel1.Controls.Add(this.comboBoxQuoteDa);
            this.splitContainerGraf.Panel1.Controls.Add(this.label2);
            // 
            // splitContainerGraf.Panel2
            // 
            this.splitContainerGraf.Panel2.Controls.Add(this.splitContainerGrids);
            this.splitContainerGraf.Size = new System.Drawing.Size(391, 579);
            this.splitContainerGraf.SplitterDistance = 261;
            this.splitContainerGraf.TabIndex = 7;
            // 
            // tabControlQuoteDa
            // 
            this.tabControlQuoteDa.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlQuoteDa.Controls.Add(this.tabPageProfilo);
            this.tabControlQuoteDa.Controls.Add(this.tabPagePiano);
            this.tabControlQuoteDa.Controls.Add(this.tabPageProfRif);
            this.tabControlQuoteDa.Location = new System.Drawing.Point(1, 30);
            this.tabControlQuoteDa.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.tabControlQuoteDa.Name = "tabControlQuoteDa";
            this.tabControlQuoteDa.SelectedIndex = 0;
            this.tabControlQuoteDa.Size = new System.Drawing.Size(394, 231);
            this.tabControlQuoteDa.TabIndex = 2;
            // 
            // tabPageProfilo
            // 
            this.tabPageProfilo.BackColor = System.Drawing.Color.Transparent;
            this.tabPageProfilo.Controls.Add(this.panelColorProf);
            this.tabPageProfilo.Controls.Add(this.label1);
            this.tabPageProfilo.Controls.Add(this.checkBoxProf);
            this.tabPageProfilo.Controls.Add(this.panelVerticiProfilo);
            this.tabPageProfilo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tabPageProfilo.Location = new System.Drawing.Point(4, 22);
            this.tabPageProfilo.Name = "tabPageProfilo";
            this.tabPageProfilo.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageProfilo.Size = new System.Drawing.Size(386, 205);
            this.tabPageProfilo.TabIndex = 0;
            this.tabPageProfilo.Text = "Profilo";
            this.tabPageProfilo.UseVisualStyleBackColor = true;
            // 
            // panelColorProf
            // 
            this.panelColorProf.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelColorProf.BackColor = System.Drawing.Color.Orange;
            this.panelColorProf.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelColorProf.Location = new System.Drawing.Point(232, 191);
            this.panelColorProf.Name = "panelColorProf";
            this.panelColorProf.Size = new System.Drawing.Size(148, 5);
            this.panelColorProf.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Vertici:";
            // 
            // checkBoxProf
            // 
            this.checkBoxProf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxProf.AutoSize = true;
            this.checkBoxProf.Location = new System.Drawing.Point(3, 185);
            this.checkBoxProf.Name = "checkBoxProf";
            this.checkBoxProf.Size = new System.Drawing.Size(153, 17);
            this.checkBoxProf.TabIndex = 2;
            this.checkBoxProf.Text = "Definisci profilo con colore:";
            this.checkBoxProf.UseVisualStyleBackColor = true;
            this.checkBoxProf.CheckedChanged += new System.EventHandler(this.checkBoxProf_CheckedChanged);
            // 
            // panelVerticiProfilo
            // 
            this.panelVerticiProfilo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelVerticiProfilo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelVerticiProfilo.Location = new System.Drawing.Point(3, 20);
            this.panelVerticiProfilo.Name = "panelVerticiProfilo";
            this.panelVerticiProfilo.Size = new System.Drawing.Size(380, 156);
            this.panelVerticiProfilo.TabIndex = 1;
            // 
            // tabPagePiano
            // 
            this.tabPagePiano.BackColor = System.Drawing.Color.Transparent;
            this.tabPagePiano.Controls.Add(this.panelPagPuntiPiano);
            this.tabPagePiano.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tabPagePiano.Location = new System.Drawing.Point(4, 22);
            this.tabPagePiano.Name = "tabPagePiano";
            this.tabPagePiano.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePiano.Size = new System.Drawing.Size(354, 205);
            this.tabPagePiano.TabIndex = 1;
            this.tabPagePiano.Text = "Piano";
            this.tabPagePiano.UseVisualStyleBackColor = true;
            // 
            // panelPagPuntiPiano
            // 
            this.panelPagPuntiPiano.Controls.Add(this.panelColorPiano);
            this.panelPagPuntiPiano.Controls.Add(this.label5);
            this.panelPagPuntiPiano.Controls.Add(this.panelPuntiInterp);
            this.panelPagPuntiPiano.Controls.Add(this.textBoxDiffQuota);
            this.panelPagPuntiPiano.Controls.Add(this.checkBoxPianoParallelo);
            this.panelPagPuntiPiano.Controls.Add(this.checkBoxPiano);
            this.panelPagPuntiPiano.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPagPuntiPiano.Location = new System.Drawing.Point(3, 3);
            this.panelPagPuntiPiano.Name = "panelPagPuntiPiano";
            this.panelPagPuntiPiano.Size = new System.Drawing.Size(348, 199);
            this.panelPagPuntiPiano.TabIndex = 11;
            // 
            // panelColorPiano
            // 
            this.panelColorPiano.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelColorPiano.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.panelColorPiano.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelColorPiano.Location = new System.Drawing.Point(229, 188);
            this.panelColorPiano.Name = "panelColorPiano";
            this.panelColorPiano.Size = new System.Drawing.Size(116, 5);
            this.panelColorPiano.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(-2, 2);
            this.label5.Margin = new System.Windows.Forms.Padding(2);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Punti interpolati:";
            // 
            // panelPuntiInterp
            // 
            this.panelPuntiInterp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPuntiInterp.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelPuntiInterp.Location = new System.Drawing.Point(1, 19);
            this.panelPuntiInterp.Margin = new System.Windows.Forms.Padding(1, 2, 1, 1);
            this.panelPuntiInterp.Name = "panelPuntiInterp";
            this.panelPuntiInterp.Size = new System.Drawing.Size(346, 130);
            this.panelPuntiInterp.TabIndex = 1;
            // 
            // textBoxDiffQuota
            // 
            this.textBoxDiffQuota.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDiffQuota.Location = new System.Drawing.Point(287, 156);
            this.textBoxDiffQuota.Name = "textBoxDiffQuota";
            this.textBoxDiffQuota.Size = new System.Drawing.Size(58, 20);
            this.textBoxDiffQuota.TabIndex = 3;
            this.textBoxDiffQuota.Validated += new System.EventHandler(this.textBoxDiffQuota_Validated);
            this.textBoxDiffQuota.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxDiffQuota_KeyDown);
            this.textBoxDiffQuota.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxDiffQuota_Validating);
            // 
            // checkBoxPianoParallelo
            // 
            this.checkBoxPianoParallelo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxPianoParallelo.AutoSize = true;
            this.checkBoxPianoParallelo.Location = new System.Drawing.Point(0, 159);
            this.checkBoxPianoParallelo.Name = "checkBoxPianoParallelo";
            this.checkBoxPianoParallelo.Size = new System.Drawing.Size(87, 17);
            this.checkBoxPianoParallelo.TabIndex = 2;
            this.checkBoxPianoParallelo.Text = "Parallelo a ...";
            this.checkBoxPianoParallelo.UseVisualStyleBackColor = true;
            this.checkBoxPianoParallelo.CheckedChanged += new System.EventHandler(this.checkBoxPianoParallelo_CheckedChanged);
            // 
            // checkBoxPiano
            // 
            this.checkBoxPiano.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxPiano.AutoSize = true;
            this.checkBoxPiano.Location = new System.Drawing.Point(0, 182);
            this.checkBoxPiano.Name = "checkBoxPiano";
            this.checkBoxPiano.Size = new System.Drawing.Size(151, 17);
            this.checkBoxPiano.TabIndex = 4;
            this.checkBoxPiano.Text = "Definisci piano con colore:";
            this.checkBoxPiano.UseVisualStyleBackColor = true;
            this.checkBoxPiano.CheckedChanged += new System.EventHandler(this.checkBoxPiano_CheckedChanged);
            // 
            // tabPageProfRif
            // 
            this.tabPageProfRif.Controls.Add(this.panelColorPendenze);
            this.tabPageProfRif.Controls.Add(this.checkBoxPend);
            this.tabPageProfRif.Controls.Add(this.label4);
            this.tabPageProfRif.Controls.Add(this.panelPendenzeTras);
            this.tabPageProfRif.Location = new System.Drawing.Point(4, 22);
            this.tabPageProfRif.Name = "tabPageProfRif";
            this.tabPageProfRif.Size = new System.Drawing.Size(354, 205);
            this.tabPageProfRif.TabIndex = 2;
            this.tabPageProfRif.Text = "Pendenze";
            this.tabPageProfRif.UseVisualStyleBackColor = true;
            // 
            // panelColorPendenze
            // 
            this.panelColorPendenze.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelColorPendenze.BackColor = System.Drawing.Color.Blue;
            this.panelColorPendenze.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelColorPendenze.Location = new System.Drawing.Point(232, 191);
            this.panelColorPendenze.Name = "panelColorPendenze";
            this.panelColorPendenze.Size = new System.Drawing.Size(116, 5);
            this.panelColorPendenze.TabIndex = 3;
            // 
            // checkBoxPend
            // 
            this.checkBoxPend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxPend.AutoSize = true;
            this.checkBoxPend.Location = new System.Drawing.Point(3, 184);
            this.checkBoxPend.Name = "checkBoxPend";
            this.checkBoxPend.Size = new System.Drawing.Size(172, 17);
            this.checkBoxPend.TabIndex = 2;
            this.checkBoxPend.Text = "Definisci pendenze con colore:";
            this.checkBoxPend.UseVisualStyleBackColor = true;
            this.checkBoxPend.Visible = false;
            this.checkBoxPend.CheckedChanged += new System.EventHandler(this.checkBoxPend_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1, 3);
            this.label4.Margin = new System.Windows.Forms.Padding(0, 3, 0, 1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(108, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Pendenze trasversali:";
            // 
            // panelPendenzeTras
            // 
            this.panelPendenzeTras.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPendenzeTras.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelPendenzeTras.Location = new System.Drawing.Point(3, 20);
            this.panelPendenzeTras.Name = "panelPendenzeTras";
            this.panelPendenzeTras.Size = new System.Drawing.Size(348, 158);
            this.panelPendenzeTras.TabIndex = 1;
            // 
            // comboBoxQuoteDa
            // 
            this.comboBoxQuoteDa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxQuoteDa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQuoteDa.FormattingEnabled = true;
            this.comboBoxQuoteDa.Location = new System.Drawing.Point(109, 3);
            this.comboBoxQuoteDa.Name = "comboBoxQuoteDa";
            this.comboBoxQuoteDa.Size = new System.Drawing.Size(282, 21);
            this.comboBoxQuoteDa.TabIndex = 0;
            this.comboBoxQuoteDa.SelectedIndexChanged += new System.EventHandler(this.comboBoxQuoteDa_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(-2, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Calcola quote da:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // splitContainerGrids
            // 
            this.splitContainerGrids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerGrids.Location = new System.Drawing.Point(0, 0);
            this.splitContainerGrids.Name = "splitContainerGrids";
            this.splitContainerGrids.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerGrids.Panel1
            // 
            this.splitContainerGrids.Panel1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            // 
            // splitContainerGrids.Panel2
            // 
            this.splitContainerGrids.Panel2.Controls.Add(this.label3);
            this.splitContainerGrids.Panel2.Controls.Add(this.panelPuntiVerifica);
            this.splitContainerGrids.Size = new System.Drawing.Size(391, 314);
            this.splitContainerGrids.SplitterDistance = 197;
            this.splitContainerGrids.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Punti di riferimento:";
            // 
            // panelPuntiVerifica
            // 
            this.panelPuntiVerifica.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPuntiVerifica.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelPuntiVerifica.Location = new System.Drawing.Point(0, 17);
            this.panelPuntiVerifica.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.panelPuntiVerifica.Name = "panelPuntiVerifica";
            this.panelPuntiVerifica.Size = new System.Drawing.Size(390, 96);
            this.panelPuntiVerifica.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(9, 54);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(106, 14);
            this.label6.TabIndex = 1;
            this.label6.Text = "Ciglio:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxCigli
            // 
            this.comboBoxCigli.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCigli.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCigli.FormattingEnabled = true;
            this.comboBoxCigli.Location = new System.Drawing.Point(121, 46);
            this.comboBoxCigli.Name = "comboBoxCigli";
            this.comboBoxCigli.Size = new System.Drawing.Size(211, 21);
            this.comboBoxCigli.TabIndex = 2;
            this.comboBoxCigli.SelectedIndexChanged += new System.EventHandler(this.comboBoxCigli_SelectedIndexChanged);
            // 
            // buttonCiglioPrec
            // 
            this.buttonCiglioPrec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCiglioPrec.Image = ((System.Drawing.Image)(resources.GetObject("buttonCiglioPrec.Image")));
            this.buttonCiglioPrec.Location = new System.Drawing.Point(338, 45);
            this.buttonCiglioPrec.Name = "buttonCiglioPrec";
            this.buttonCiglioPrec.Size = new System.Drawing.Size(29, 23);
            this.buttonCiglioPrec.TabIndex = 3;
            this.buttonCiglioPrec.UseVisualStyleBackColor = true;
            this.buttonCiglioPrec.Click += new System.EventHandler(this.buttonCiglioPrec_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(9, 78);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(106, 14);
            this.label7.TabIndex = 5;
            this.label7.Text = "Prog. finale:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelProgFinale
            // 
            this.labelProgFinale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelProgFinale.Location = new System.Drawing.Point(121, 78);
            this.labelProgFinale.Name = "labelProgFinale";
            this.labelProgFinale.Size = new System.Drawing.Size(275, 14);
            this.labelProgFinale.TabIndex = 6;
            this.labelProgFinale.Text = "label8";
            // 
            // buttonCiglioSucc
            // 
            this.buttonCiglioSucc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCiglioSucc.Image = ((System.Drawing.Image)(resources.GetObject("buttonCiglioSucc.Image")));
            this.buttonCiglioSucc.Location = new System.Drawing.Point(373, 45);
            this.buttonCiglioSucc.Name = "buttonCiglioSucc";
            this.buttonCiglioSucc.Size = new System.Drawing.Size(29, 23);
            this.buttonCiglioSucc.TabIndex = 4;
            this.buttonCiglioSucc.UseVisualStyleBackColor = true;
            this.buttonCiglioSucc.Click += new System.EventHandler(this.buttonCiglioSucc_Click);
            // 
            // toolStripEx1
            // 
            this.toolStripEx1.AutoSize = false;
            this.toolStripEx1.ClickThrough = true;
            this.toolStripEx1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAggiorna,
            this.Impostazioni,
            this.toolStripButtonEsporta,
            this.toolStripButtonHelp});
            this.toolStripEx1.Location = new System.Drawing.Point(0, 0);
            this.toolStripEx1.Name = "toolStripEx1";
            this.toolStripEx1.Size = new System.Drawing.Size(415, 42);
            this.toolStripEx1.TabIndex = 0;
            this.toolStripEx1.Text = "toolStripEx1";
            // 
            // toolStripButtonAggiorna
            // 
            this.toolStripButtonAggiorna.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAggiorna.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAggiorna.Image")));
            this.toolStripButtonAggiorna.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonAggiorna.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAggiorna.Name = "toolStripButtonAggiorna";
            this.toolStripButtonAggiorna.Size = new System.Drawing.Size(36, 39);
            this.toolStripButtonAggiorna.Text = "toolStripButton1";
            this.toolStripButtonAggiorna.ToolTipText = "Ricarica rotatoria";
            this.toolStripButtonAggiorna.Click += new System.EventHandler(this.toolStripButtonAggiorna_Click);
            // 
            // Impostazioni
            // 
            this.Impostazioni.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Impostazioni.Image = ((System.Drawing.Image)(resources.GetObject("Impostazioni.Image")));
            this.Impostazioni.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Impostazioni.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Impostazioni.Name = "Impostazioni";
            this.Impostazioni.Size = new System.Drawing.Size(36, 39);
            this.Impostazioni.Text = "toolStripButton2";
            this.Impostazioni.ToolTipText = "Impostazioni generali";
            this.Impostazioni.Click += new System.EventHandler(this.toolStripButtonImposta_Click);
            // 
            // toolStripButtonEsporta
            // 
            this.toolStripButtonEsporta.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEsporta.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEsporta.Image")));
            this.toolStripButtonEsporta.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonEsporta.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEsporta.Name = "toolStripButtonEsporta";
            this.toolStripButtonEsporta.Size = new System.Drawing.Size(36, 39);
            this.toolStripButtonEsporta.Text = "toolStripButton3";
            this.toolStripButtonEsporta.ToolTipText = "Disegno entità";
            this.toolStripButtonEsporta.Click += new System.EventHandler(this.toolStripButtonEsporta_Click);
            // 
            // toolStripButtonHelp
            // 
            this.toolStripButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonHelp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonHelp.Image")));
            this.toolStripButtonHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Size = new System.Drawing.Size(36, 39);
            this.toolStripButtonHelp.Text = "toolStripButton1";
            this.toolStripButtonHelp.ToolTipText = "Guida";
            this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
            // 
            // Rot3DForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 696);
            this.Controls.Add(this.toolStripEx1);
            this.Controls.Add(this.labelProgFinale);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.buttonCiglioSucc);
            this.Controls.Add(this.buttonCiglioPrec);
            this.Controls.Add(this.comboBoxCigli);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.splitContainerGraf);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(372, 730);
            this.Name = "Rot3DForm";
            this.Text = "Rotatoria 3D";
            this.Load += new System.EventHandler(this.Rot3DForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Rot3DForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Rot3DForm_FormClosing);
            this.splitContainerGraf.Panel1.ResumeLayout(false);
            this.splitContainerGraf.Panel2.ResumeLayout(false);
            this.splitContainerGraf.ResumeLayout(false);
            this.tabControlQuoteDa.ResumeLayout(false);
            this.tabPageProfilo.ResumeLayout(false);
            this.tabPageProfilo.PerformLayout();
            this.tabPagePiano.ResumeLayout(false);
            this.panelPagPuntiPiano.ResumeLayout(false);
            this.panelPagPuntiPiano.PerformLayout();
            this.tabPageProfRif.ResumeLayout(false);
            this.tabPageProfRif.PerformLayout();
            this.splitContainerGrids.Panel2.ResumeLayout(false);
            this.splitContainerGrids.Panel2.PerformLayout();
            this.splitContainerGrids.ResumeLayout(false);
            this.toolStripEx1.ResumeLayout(false);
            this.toolStripEx1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainerGraf;
        private System.Windows.Forms.SplitContainer splitContainerGrids;
        private System.Windows.Forms.Panel panelPuntiVerifica;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxCigli;
        private System.Windows.Forms.Button buttonCiglioPrec;
        private System.Windows.Forms.Button buttonCiglioSucc;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labelProgFinale;
        private ToolStripEx toolStripEx1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAggiorna;
        private System.Windows.Forms.ToolStripButton Impostazioni;
        private System.Windows.Forms.ToolStripButton toolStripButtonEsporta;
        private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
        private System.Windows.Forms.TabControl tabControlQuoteDa;
        private System.Windows.Forms.TabPage tabPageProfilo;
        private System.Windows.Forms.Panel panelColorProf;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxProf;
        private System.Windows.Forms.Panel panelVerticiProfilo;
        private System.Windows.Forms.TabPage tabPagePiano;
        private System.Windows.Forms.Panel panelPagPuntiPiano;
        private System.Windows.Forms.Panel panelColorPiano;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panelPuntiInterp;
        private System.Windows.Forms.TextBox textBoxDiffQuota;
        private System.Windows.Forms.CheckBox checkBoxPianoParallelo;
        private System.Windows.Forms.CheckBox checkBoxPiano;
        private System.Windows.Forms.TabPage tabPageProfRif;
        private System.Windows.Forms.Panel panelColorPendenze;
        private System.Windows.Forms.CheckBox checkBoxPend;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panelPendenzeTras;
        private System.Windows.Forms.ComboBox comboBoxQuoteDa;
        private System.Windows.Forms.Label label2;
    }
}
