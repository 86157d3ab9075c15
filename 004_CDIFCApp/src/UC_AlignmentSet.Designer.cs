namespace CDIFCApp
{
    partial class UC_AlignmentSet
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.ck_offset = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // ck_offset
            // 
            this.ck_offset.AutoSize = true;
            this.ck_offset.Location = new System.Drawing.Point(15, 12);
            this.ck_offset.Name = "ck_offset";
            this.ck_offset.Size = new System.Drawing.Size(143, 17);
            this.ck_offset.TabIndex = 0;
            this.ck_offset.Text = "Esporta polilinee di offset";
            this.ck_offset.UseVisualStyleBackColor = true;
            // 
            // UC_AlignmentSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.ck_offset);
            this.Name = "UC_AlignmentSet";
            this.Size = new System.Drawing.Size(259, 72);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox ck_offset;
    }
}
