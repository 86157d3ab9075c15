namespace Quatania.VerificheTracciato
{
    partial class SalvaComeCalcForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SalvaComeCalcForm));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonAnnulla = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.labelCalcolo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxPercorso = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.labelNomeTracciato = new System.Windows.Forms.Label();
            this.textBoxFullFileName = new System.Windows.Forms.TextBox();
            this.buttonPercorso = new System.Windows.Forms.Button();
            this.checkBoxScenarioCorrente = new System.Windows.Forms.CheckBox();
            this.panelSalvaFile = new System.Windows.Forms.Panel();
            this.textBoxNomeScenario = new System.Windows.Forms.TextBox();
            this.panelSalvaFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(164, 196);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(74, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonAnnulla
            // 
            this.buttonAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnnulla.Location = new System.Drawing.Point(245, 196);
            this.buttonAnnulla.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonAnnulla.Name = "buttonAnnulla";
            this.buttonAnnulla.Size = new System.Drawing.Size(74, 23);
            this.buttonAnnulla.TabIndex = 3;
            this.buttonAnnulla.Text = "Annulla";
            this.buttonAnnulla.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 61);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Nome Scenario:";
            // 
            // labelCalcolo
            // 
            this.labelCalcolo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCalcolo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCalcolo.Location = new System.Drawing.Point(2, 95);
            this.labelCalcolo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCalcolo.Name = "labelCalcolo";
            this.labelCalcolo.Size = new System.Drawing.Size(288, 16);
            this.labelCalcolo.TabIndex = 7;
            this.labelCalcolo.Text = "Salva calcolo come...";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(46, 36);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Percorso:";
            // 
            // textBoxPercorso
            // 
            this.textBoxPercorso.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPercorso.Location = new System.Drawing.Point(100, 29);
            this.textBoxPercorso.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxPercorso.Name = "textBoxPercorso";
            this.textBoxPercorso.ReadOnly = true;
            this.textBoxPercorso.Size = new System.Drawing.Size(156, 20);
            this.textBoxPercorso.TabIndex = 3;
            this.textBoxPercorso.TextChanged += new System.EventHandler(this.textBoxPercorso_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(43, 10);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Tracciato:";
            // 
            // labelNomeTracciato
            // 
            this.labelNomeTracciato.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNomeTracciato.Location = new System.Drawing.Point(97, 10);
            this.labelNomeTracciato.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelNomeTracciato.Name = "labelNomeTracciato";
            this.labelNomeTracciato.Size = new System.Drawing.Size(194, 13);
            this.labelNomeTracciato.TabIndex = 1;
            this.labelNomeTracciato.Text = "nomeTracciato";
            // 
            // textBoxFullFileName
            // 
            this.textBoxFullFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFullFileName.Location = new System.Drawing.Point(6, 114);
            this.textBoxFullFileName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxFullFileName.Name = "textBoxFullFileName";
            this.textBoxFullFileName.ReadOnly = true;
            this.textBoxFullFileName.Size = new System.Drawing.Size(286, 20);
            this.textBoxFullFileName.TabIndex = 8;
            // 
            // buttonPercorso
            // 
            this.buttonPercorso.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPercorso.Location = new System.Drawing.Point(262, 29);
            this.buttonPercorso.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonPercorso.Name = "buttonPercorso";
            this.buttonPercorso.Size = new System.Drawing.Size(30, 20);
            this.buttonPercorso.TabIndex = 4;
            this.buttonPercorso.Text = "...";
            this.buttonPercorso.UseVisualStyleBackColor = true;
            this.buttonPercorso.Click += new System.EventHandler(this.buttonPercorso_Click);
            // 
            // checkBoxScenarioCorrente
            // 
            this.checkBoxScenarioCorrente.AutoSize = true;
            this.checkBoxScenarioCorrente.Location = new System.Drawing.Point(18, 160);
            this.checkBoxScenarioCorrente.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkBoxScenarioCorrente.Name = "checkBoxScenarioCorrente";
            this.checkBoxScenarioCorrente.Size = new System.Drawing.Size(158, 17);
            this.checkBoxScenarioCorrente.TabIndex = 1;
            this.checkBoxScenarioCorrente.Text = "Sostituisci scenario corrente";
            this.checkBoxScenarioCorrente.UseVisualStyleBackColor = true;
            this.checkBoxScenarioCorrente.CheckedChanged += new System.EventHandler(this.checkBoxScenarioCorrente_CheckedChanged);
            // 
            // panelSalvaFile
            // 
            this.panelSalvaFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSalvaFile.Controls.Add(this.textBoxNomeScenario);
            this.panelSalvaFile.Controls.Add(this.labelCalcolo);
            this.panelSalvaFile.Controls.Add(this.label2);
            this.panelSalvaFile.Controls.Add(this.buttonPercorso);
            this.panelSalvaFile.Controls.Add(this.textBoxFullFileName);
            this.panelSalvaFile.Controls.Add(this.label1);
            this.panelSalvaFile.Controls.Add(this.labelNomeTracciato);
            this.panelSalvaFile.Controls.Add(this.textBoxPercorso);
            this.panelSalvaFile.Controls.Add(this.label3);
            this.panelSalvaFile.Location = new System.Drawing.Point(12, 12);
            this.panelSalvaFile.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelSalvaFile.Name = "panelSalvaFile";
            this.panelSalvaFile.Size = new System.Drawing.Size(308, 143);
            this.panelSalvaFile.TabIndex = 0;
            // 
            // textBoxNomeScenario
            // 
            this.textBoxNomeScenario.Location = new System.Drawing.Point(100, 55);
            this.textBoxNomeScenario.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxNomeScenario.Name = "textBoxNomeScenario";
            this.textBoxNomeScenario.Size = new System.Drawing.Size(156, 20);
            this.textBoxNomeScenario.TabIndex = 6;
            this.textBoxNomeScenario.Text = "NomeScenario";
            this.textBoxNomeScenario.TextChanged += new System.EventHandler(this.textBoxNomeScenario_TextChanged);
            // 
            // SalvaComeCalcForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(332, 233);
            this.Controls.Add(this.panelSalvaFile);
            this.Controls.Add(this.checkBoxScenarioCorrente);
            this.Controls.Add(this.buttonAnnulla);
            this.Controls.Add(this.buttonOK);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.MinimumSize = new System.Drawing.Size(336, 266);
            this.Name = "SalvaComeCalcForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Salva come...";
            this.Load += new System.EventHandler(this.EsportaCalcForm_Load);
            this.panelSalvaFile.ResumeLayout(false);
            this.panelSalvaFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonAnnulla;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelCalcolo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxPercorso;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelNomeTracciato;
        private System.Windows.Forms.TextBox textBoxFullFileName;
        private System.Windows.Forms.Button buttonPercorso;
        private System.Windows.Forms.CheckBox checkBoxScenarioCorrente;
        private System.Windows.Forms.Panel panelSalvaFile;
        private System.Windows.Forms.TextBox textBoxNomeScenario;
    }
}
