namespace MissionMgr {
    partial class SurvImagesForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurvImagesForm));
            this.label_images = new System.Windows.Forms.Label();
            this.textBox_path = new System.Windows.Forms.TextBox();
            this.button_path = new System.Windows.Forms.Button();
            this.button_draw = new System.Windows.Forms.Button();
            this.button_canc = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_images
            // 
            this.label_images.AutoSize = true;
            this.label_images.Location = new System.Drawing.Point(15, 14);
            this.label_images.Name = "label_images";
            this.label_images.Size = new System.Drawing.Size(62, 15);
            this.label_images.TabIndex = 0;
            this.label_images.Text = "Seleziona";
            // 
            // textBox_path
            // 
            this.textBox_path.Location = new System.Drawing.Point(15, 42);
            this.textBox_path.Name = "textBox_path";
            this.textBox_path.ReadOnly = true;
            this.textBox_path.Size = new System.Drawing.Size(418, 20);
            this.textBox_path.TabIndex = 1;
            // 
            // button_path
            // 
            this.button_path.Location = new System.Drawing.Point(439, 42);
            this.button_path.Name = "button_path";
            this.button_path.Size = new System.Drawing.Size(50, 23);
            this.button_path.TabIndex = 2;
            this.button_path.Text = "...";
            this.button_path.UseVisualStyleBackColor = true;
            this.button_path.Click += new System.EventHandler(this.button_path_Click);
            // 
            // button_draw
            // 
            this.button_draw.Location = new System.Drawing.Point(15, 80);
            this.button_draw.Name = "button_draw";
            this.button_draw.Size = new System.Drawing.Size(124, 26);
            this.button_draw.TabIndex = 3;
            this.button_draw.Text = "Disegna";
            this.button_draw.UseVisualStyleBackColor = true;
            this.button_draw.Click += new System.EventHandler(this.button_draw_Click);
            // 
            // button_canc
            // 
            this.button_canc.Location = new System.Drawing.Point(148, 80);
            this.button_canc.Name = "button_canc";
            this.button_canc.Size = new System.Drawing.Size(92, 26);
            this.button_canc.TabIndex = 4;
            this.button_canc.Text = "Annulla";
            this.button_canc.UseVisualStyleBackColor = true;
            this.button_canc.Click += new System.EventHandler(this.button_canc_Click);
            // 
            // SurvImagesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(506, 118);
            this.Controls.Add(this.button_canc);
            this.Controls.Add(this.button_draw);
            this.Controls.Add(this.button_path);
            this.Controls.Add(this.textBox_path);
            this.Controls.Add(this.label_images);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SurvImagesForm";
            this.Text = "Controllo rilievo";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label_images;
        private System.Windows.Forms.TextBox textBox_path;
        private System.Windows.Forms.Button button_path;
        private System.Windows.Forms.Button button_draw;
        private System.Windows.Forms.Button button_canc;
    }
}
