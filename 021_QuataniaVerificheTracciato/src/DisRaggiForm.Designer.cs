namespace Quatania.VerificheTracciato
{
    partial class DisRaggiForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisRaggiForm));
            this.treeViewRaggiVis = new System.Windows.Forms.TreeView();
            this.checkBoxDisVisLib = new System.Windows.Forms.CheckBox();
            this.checkBoxDisDistVis = new System.Windows.Forms.CheckBox();
            this.checkBoxPuntiOst = new System.Windows.Forms.CheckBox();
            this.buttonAnnulla = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.checkBoxEsitoVer = new System.Windows.Forms.CheckBox();
            this.textBoxSpessore = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // treeViewRaggiVis
            // 
            this.treeViewRaggiVis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewRaggiVis.CheckBoxes = true;
            this.treeViewRaggiVis.Location = new System.Drawing.Point(12, 109);
            this.treeViewRaggiVis.Name = "treeViewRaggiVis";
            this.treeViewRaggiVis.ShowNodeToolTips = true;
            this.treeViewRaggiVis.Size = new System.Drawing.Size(294, 266);
            this.treeViewRaggiVis.TabIndex = 3;
            this.treeViewRaggiVis.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewRaggiVis_AfterCheck);
            // 
            // checkBoxDisVisLib
            // 
            this.checkBoxDisVisLib.AutoSize = true;
            this.checkBoxDisVisLib.Location = new System.Drawing.Point(12, 12);
            this.checkBoxDisVisLib.Name = "checkBoxDisVisLib";
            this.checkBoxDisVisLib.Size = new System.Drawing.Size(125, 17);
            this.checkBoxDisVisLib.TabIndex = 0;
            this.checkBoxDisVisLib.Text = "Disegna visuali libere";
            this.checkBoxDisVisLib.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisDistVis
            // 
            this.checkBoxDisDistVis.AutoSize = true;
            this.checkBoxDisDistVis.Location = new System.Drawing.Point(12, 35);
            this.checkBoxDisDistVis.Name = "checkBoxDisDistVis";
            this.checkBoxDisDistVis.Size = new System.Drawing.Size(157, 17);
            this.checkBoxDisDistVis.TabIndex = 1;
            this.checkBoxDisDistVis.Text = "Disegna distanze di visibilità";
            this.checkBoxDisDistVis.UseVisualStyleBackColor = true;
            // 
            // checkBoxPuntiOst
            // 
            this.checkBoxPuntiOst.AutoSize = true;
            this.checkBoxPuntiOst.Location = new System.Drawing.Point(12, 58);
            this.checkBoxPuntiOst.Name = "checkBoxPuntiOst";
            this.checkBoxPuntiOst.Size = new System.Drawing.Size(134, 17);
            this.checkBoxPuntiOst.TabIndex = 2;
            this.checkBoxPuntiOst.Text = "Disegna punti ostacolo";
            this.checkBoxPuntiOst.UseVisualStyleBackColor = true;
            // 
            // buttonAnnulla
            // 
            this.buttonAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnnulla.Location = new System.Drawing.Point(231, 381);
            this.buttonAnnulla.Name = "buttonAnnulla";
            this.buttonAnnulla.Size = new System.Drawing.Size(75, 23);
            this.buttonAnnulla.TabIndex = 5;
            this.buttonAnnulla.Text = "Annulla";
            this.buttonAnnulla.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(150, 381);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // checkBoxEsitoVer
            // 
            this.checkBoxEsitoVer.AutoSize = true;
            this.checkBoxEsitoVer.Location = new System.Drawing.Point(12, 81);
            this.checkBoxEsitoVer.Name = "checkBoxEsitoVer";
            this.checkBoxEsitoVer.Size = new System.Drawing.Size(127, 17);
            this.checkBoxEsitoVer.TabIndex = 6;
            this.checkBoxEsitoVer.Text = "Disegna esito verifica";
            this.checkBoxEsitoVer.UseVisualStyleBackColor = true;
            // 
            // textBoxSpessore
            // 
            this.textBoxSpessore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSpessore.Location = new System.Drawing.Point(260, 78);
            this.textBoxSpessore.Name = "textBoxSpessore";
            this.textBoxSpessore.Size = new System.Drawing.Size(46, 20);
            this.textBoxSpessore.TabIndex = 7;
            this.textBoxSpessore.Text = "3";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(179, 82);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 16);
            this.label1.TabIndex = 8;
            this.label1.Text = "Spessore:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DisRaggiForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(318, 416);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxSpessore);
            this.Controls.Add(this.checkBoxEsitoVer);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonAnnulla);
            this.Controls.Add(this.checkBoxPuntiOst);
            this.Controls.Add(this.checkBoxDisDistVis);
            this.Controls.Add(this.checkBoxDisVisLib);
            this.Controls.Add(this.treeViewRaggiVis);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(300, 400);
            this.Name = "DisRaggiForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Disegna Verifiche";
            this.Load += new System.EventHandler(this.DisRaggiForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TreeView treeViewRaggiVis;
        private System.Windows.Forms.CheckBox checkBoxDisVisLib;
        private System.Windows.Forms.CheckBox checkBoxDisDistVis;
        private System.Windows.Forms.CheckBox checkBoxPuntiOst;
        private System.Windows.Forms.Button buttonAnnulla;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.CheckBox checkBoxEsitoVer;
        private System.Windows.Forms.TextBox textBoxSpessore;
        private System.Windows.Forms.Label label1;
    }
}
