/*
 * Builds the layout. Binary starts checked and the precision controls start disabled to match it.
 * Both buttons set DialogResult, which closes the dialog and runs the FormClosing handler.
 */
namespace PointCloudForm.Loader_pc

{
  partial class LabeledMessageBox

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
      // The components container is released only on an explicit Dispose.
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    #region Codice generato da Progettazione Windows Form

    /// <summary>
    /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
    /// il contenuto del metodo con l'editor di codice.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnNo = new System.Windows.Forms.Button();
      this.Cancel = new System.Windows.Forms.Button();
      this.rb_ascii = new System.Windows.Forms.RadioButton();
      this.rb_numeric = new System.Windows.Forms.RadioButton();
      this.msg = new System.Windows.Forms.Label();
      this.pixyFileCompliance = new System.Windows.Forms.CheckBox();
      this.coordinatePrecisionUpDown = new System.Windows.Forms.NumericUpDown();
      this.coordinatePrecisionLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.coordinatePrecisionUpDown)).BeginInit();
      this.SuspendLayout();
      // 
      // btnNo
      // 
      this.btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnNo.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnNo.Location = new System.Drawing.Point(116, 197);
      this.btnNo.Name = "btnNo";
      this.btnNo.Size = new System.Drawing.Size(84, 27);
      this.btnNo.TabIndex = 1;
      this.btnNo.Text = "OK";
      this.btnNo.UseVisualStyleBackColor = true;
      // 
      // Cancel
      // 
      this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.Cancel.Location = new System.Drawing.Point(216, 197);
      this.Cancel.Name = "Cancel";
      this.Cancel.Size = new System.Drawing.Size(84, 27);
      this.Cancel.TabIndex = 2;
      this.Cancel.Text = "Annulla";
      this.Cancel.UseVisualStyleBackColor = true;
      // 
      // rb_ascii
      // 
      this.rb_ascii.AutoSize = true;
      this.rb_ascii.Location = new System.Drawing.Point(155, 60);
      this.rb_ascii.Name = "rb_ascii";
      this.rb_ascii.Size = new System.Drawing.Size(62, 21);
      this.rb_ascii.TabIndex = 3;
      this.rb_ascii.Text = "ASCII";
      this.rb_ascii.UseVisualStyleBackColor = true;
      this.rb_ascii.CheckedChanged += new System.EventHandler(this.rb_ascii_CheckedChanged);
      // 
      // rb_numeric
      // 
      this.rb_numeric.AutoSize = true;
      this.rb_numeric.Checked = true;
      this.rb_numeric.Location = new System.Drawing.Point(61, 60);
      this.rb_numeric.Name = "rb_numeric";
      this.rb_numeric.Size = new System.Drawing.Size(73, 21);
      this.rb_numeric.TabIndex = 4;
      this.rb_numeric.TabStop = true;
      this.rb_numeric.Text = "Binario";
      this.rb_numeric.UseVisualStyleBackColor = true;
      this.rb_numeric.CheckedChanged += new System.EventHandler(this.rb_numeric_CheckedChanged);
      // 
      // msg
      // 
      this.msg.AutoSize = true;
      this.msg.Location = new System.Drawing.Point(34, 30);
      this.msg.Name = "msg";
      this.msg.Size = new System.Drawing.Size(76, 17);
      this.msg.TabIndex = 5;
      this.msg.Text = "messaggio";
      // 
      // pixyFileCompliance
      // 
      this.pixyFileCompliance.AutoSize = true;
      this.pixyFileCompliance.Location = new System.Drawing.Point(37, 152);
      this.pixyFileCompliance.Name = "pixyFileCompliance";
      this.pixyFileCompliance.Size = new System.Drawing.Size(148, 21);
      this.pixyFileCompliance.TabIndex = 6;
      this.pixyFileCompliance.Text = "Conforme PixySFM";
      this.pixyFileCompliance.UseVisualStyleBackColor = true;
      // 
      // coordinatePrecisionUpDown
      // 
      this.coordinatePrecisionUpDown.Enabled = false;
      this.coordinatePrecisionUpDown.Location = new System.Drawing.Point(187, 104);
      this.coordinatePrecisionUpDown.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
      this.coordinatePrecisionUpDown.Name = "coordinatePrecisionUpDown";
      this.coordinatePrecisionUpDown.Size = new System.Drawing.Size(49, 22);
      this.coordinatePrecisionUpDown.TabIndex = 8;
      this.coordinatePrecisionUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.coordinatePrecisionUpDown.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
      // 
      // coordinatePrecisionLabel
      // 
      this.coordinatePrecisionLabel.AutoSize = true;
      this.coordinatePrecisionLabel.Enabled = false;
      this.coordinatePrecisionLabel.Location = new System.Drawing.Point(34, 106);
      this.coordinatePrecisionLabel.Margin = new System.Windows.Forms.Padding(0);
      this.coordinatePrecisionLabel.Name = "coordinatePrecisionLabel";
      this.coordinatePrecisionLabel.Size = new System.Drawing.Size(151, 17);
      this.coordinatePrecisionLabel.TabIndex = 9;
      this.coordinatePrecisionLabel.Text = "Precisione Coordinate:";
      // 
      // LabeledMessageBox
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(312, 236);
      this.Controls.Add(this.coordinatePrecisionLabel);
      this.Controls.Add(this.coordinatePrecisionUpDown);
      this.Controls.Add(this.pixyFileCompliance);
      this.Controls.Add(this.msg);
      this.Controls.Add(this.rb_numeric);
      this.Controls.Add(this.rb_ascii);
      this.Controls.Add(this.Cancel);
      this.Controls.Add(this.btnNo);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "LabeledMessageBox";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Titolo";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LabeledMessageBox_FormClosing);
      ((System.ComponentModel.ISupportInitialize)(this.coordinatePrecisionUpDown)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    /// <summary>
    /// Although named btnNo, this is the OK button.
    /// </summary>
    private System.Windows.Forms.Button btnNo;
    private System.Windows.Forms.Button Cancel;
    private System.Windows.Forms.RadioButton rb_ascii;
    private System.Windows.Forms.RadioButton rb_numeric;
    private System.Windows.Forms.Label msg;
    private System.Windows.Forms.CheckBox pixyFileCompliance;
    /// <summary>
    /// Range 0–6, starting at 4, the same as CoordinatePrecision's default.
    /// </summary>
    private System.Windows.Forms.NumericUpDown coordinatePrecisionUpDown;
    private System.Windows.Forms.Label coordinatePrecisionLabel;
  }
}
