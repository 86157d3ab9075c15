namespace RailDataImport
{
    partial class ImportForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportForm));
            this.file_lab = new System.Windows.Forms.Label();
            this.textBox_file = new System.Windows.Forms.TextBox();
            this.button_sel = new System.Windows.Forms.Button();
            this.groupBox_elev = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_mincant = new System.Windows.Forms.TextBox();
            this.label_elev = new System.Windows.Forms.Label();
            this.label_leftlayer = new System.Windows.Forms.Label();
            this.textBox_leftlay = new System.Windows.Forms.TextBox();
            this.label_centerlayer = new System.Windows.Forms.Label();
            this.textBox_centerlay = new System.Windows.Forms.TextBox();
            this.label_rightlayer = new System.Windows.Forms.Label();
            this.textBox_rightlay = new System.Windows.Forms.TextBox();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_canc = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.left_button_layer = new System.Windows.Forms.Button();
            this.center_button_layer = new System.Windows.Forms.Button();
            this.right_button_layer = new System.Windows.Forms.Button();
            this.groupBox_elev.SuspendLayout();
            this.SuspendLayout();
            // 
            // file_lab
            // 
            this.file_lab.AutoSize = true;
            this.file_lab.Location = new System.Drawing.Point(23, 26);
            this.file_lab.Name = "file_lab";
            this.file_lab.Size = new System.Drawing.Size(55, 13);
            this.file_lab.TabIndex = 0;
            this.file_lab.Text = "Scegli file:";
            // 
            // textBox_file
            // 
            this.textBox_file.Location = new System.Drawing.Point(84, 26);
            this.textBox_file.Name = "textBox_file";
            this.textBox_file.Size = new System.Drawing.Size(318, 20);
            this.textBox_file.TabIndex = 1;
            // 
            // button_sel
            // 
            this.button_sel.Location = new System.Drawing.Point(408, 26);
            this.button_sel.Name = "button_sel";
            this.button_sel.Size = new System.Drawing.Size(40, 25);
            this.button_sel.TabIndex = 2;
            this.button_sel.Text = "...";
            this.button_sel.UseVisualStyleBackColor = true;
            this.button_sel.Click += new System.EventHandler(this.button_sel_Click);
            // 
            // groupBox_elev
            // 
            this.groupBox_elev.Controls.Add(this.label2);
            this.groupBox_elev.Controls.Add(this.textBox_mincant);
            this.groupBox_elev.Controls.Add(this.label_elev);
            this.groupBox_elev.Location = new System.Drawing.Point(26, 66);
            this.groupBox_elev.Name = "groupBox_elev";
            this.groupBox_elev.Size = new System.Drawing.Size(422, 62);
            this.groupBox_elev.TabIndex = 4;
            this.groupBox_elev.TabStop = false;
            this.groupBox_elev.Text = "Elevazione dei punti centrali";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(393, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "[mm]";
            // 
            // textBox_mincant
            // 
            this.textBox_mincant.Location = new System.Drawing.Point(340, 24);
            this.textBox_mincant.Name = "textBox_mincant";
            this.textBox_mincant.Size = new System.Drawing.Size(50, 20);
            this.textBox_mincant.TabIndex = 6;
            // 
            // label_elev
            // 
            this.label_elev.AutoSize = true;
            this.label_elev.Location = new System.Drawing.Point(6, 27);
            this.label_elev.Name = "label_elev";
            this.label_elev.Size = new System.Drawing.Size(317, 13);
            this.label_elev.TabIndex = 5;
            this.label_elev.Text = "Usa elevazione minore tra sinistra e destra per differenza quote >=";
            // 
            // label_leftlayer
            // 
            this.label_leftlayer.AutoSize = true;
            this.label_leftlayer.Location = new System.Drawing.Point(23, 143);
            this.label_leftlayer.Name = "label_leftlayer";
            this.label_leftlayer.Size = new System.Drawing.Size(108, 13);
            this.label_leftlayer.TabIndex = 5;
            this.label_leftlayer.Text = "Piano quotato sinistra";
            // 
            // textBox_leftlay
            // 
            this.textBox_leftlay.Location = new System.Drawing.Point(137, 143);
            this.textBox_leftlay.Name = "textBox_leftlay";
            this.textBox_leftlay.Size = new System.Drawing.Size(228, 20);
            this.textBox_leftlay.TabIndex = 6;
            // 
            // label_centerlayer
            // 
            this.label_centerlayer.AutoSize = true;
            this.label_centerlayer.Location = new System.Drawing.Point(23, 173);
            this.label_centerlayer.Name = "label_centerlayer";
            this.label_centerlayer.Size = new System.Drawing.Size(106, 13);
            this.label_centerlayer.TabIndex = 7;
            this.label_centerlayer.Text = "Piano quotato centro";
            // 
            // textBox_centerlay
            // 
            this.textBox_centerlay.Location = new System.Drawing.Point(135, 173);
            this.textBox_centerlay.Name = "textBox_centerlay";
            this.textBox_centerlay.Size = new System.Drawing.Size(230, 20);
            this.textBox_centerlay.TabIndex = 8;
            // 
            // label_rightlayer
            // 
            this.label_rightlayer.AutoSize = true;
            this.label_rightlayer.Location = new System.Drawing.Point(23, 206);
            this.label_rightlayer.Name = "label_rightlayer";
            this.label_rightlayer.Size = new System.Drawing.Size(105, 13);
            this.label_rightlayer.TabIndex = 9;
            this.label_rightlayer.Text = "Piano quotato destra";
            // 
            // textBox_rightlay
            // 
            this.textBox_rightlay.Location = new System.Drawing.Point(134, 206);
            this.textBox_rightlay.Name = "textBox_rightlay";
            this.textBox_rightlay.Size = new System.Drawing.Size(231, 20);
            this.textBox_rightlay.TabIndex = 10;
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(159, 247);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(66, 27);
            this.button_ok.TabIndex = 11;
            this.button_ok.Text = "Ok";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_canc
            // 
            this.button_canc.Location = new System.Drawing.Point(246, 247);
            this.button_canc.Name = "button_canc";
            this.button_canc.Size = new System.Drawing.Size(66, 27);
            this.button_canc.TabIndex = 12;
            this.button_canc.Text = "Annulla";
            this.button_canc.UseVisualStyleBackColor = true;
            this.button_canc.Click += new System.EventHandler(this.button_canc_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // left_button_layer
            // 
            this.left_button_layer.Location = new System.Drawing.Point(371, 141);
            this.left_button_layer.Name = "left_button_layer";
            this.left_button_layer.Size = new System.Drawing.Size(77, 23);
            this.left_button_layer.TabIndex = 13;
            this.left_button_layer.Text = "Seleziona...";
            this.left_button_layer.UseVisualStyleBackColor = true;
            this.left_button_layer.Click += new System.EventHandler(this.left_button_layer_Click);
            // 
            // center_button_layer
            // 
            this.center_button_layer.Location = new System.Drawing.Point(371, 171);
            this.center_button_layer.Name = "center_button_layer";
            this.center_button_layer.Size = new System.Drawing.Size(77, 23);
            this.center_button_layer.TabIndex = 14;
            this.center_button_layer.Text = "Seleziona...";
            this.center_button_layer.UseVisualStyleBackColor = true;
            this.center_button_layer.Click += new System.EventHandler(this.center_button_layer_Click);
            // 
            // right_button_layer
            // 
            this.right_button_layer.Location = new System.Drawing.Point(371, 204);
            this.right_button_layer.Name = "right_button_layer";
            this.right_button_layer.Size = new System.Drawing.Size(77, 23);
            this.right_button_layer.TabIndex = 15;
            this.right_button_layer.Text = "Seleziona...";
            this.right_button_layer.UseVisualStyleBackColor = true;
            this.right_button_layer.Click += new System.EventHandler(this.right_button_layer_Click);
            // 
            // ImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(476, 289);
            this.Controls.Add(this.right_button_layer);
            this.Controls.Add(this.center_button_layer);
            this.Controls.Add(this.left_button_layer);
            this.Controls.Add(this.button_canc);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.textBox_rightlay);
            this.Controls.Add(this.label_rightlayer);
            this.Controls.Add(this.textBox_centerlay);
            this.Controls.Add(this.label_centerlayer);
            this.Controls.Add(this.textBox_leftlay);
            this.Controls.Add(this.label_leftlayer);
            this.Controls.Add(this.groupBox_elev);
            this.Controls.Add(this.button_sel);
            this.Controls.Add(this.textBox_file);
            this.Controls.Add(this.file_lab);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImportForm";
            this.Text = "Importa dati da carrello";
            this.Load += new System.EventHandler(this.ImportForm_Load);
            this.groupBox_elev.ResumeLayout(false);
            this.groupBox_elev.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private string _fullpathname;
        public string Fullpathname
        {
            set { _fullpathname = value; }
            get { return _fullpathname; }
        }

        private double _mincant;
        public double Mincant
        {
            set { _mincant = value; }
            get { return _mincant; }
        }

        private string _left_lay;
        public string Left_lay
        {
            set { _left_lay = value; }
            get { return _left_lay; }
        }

        private string _center_lay;
        public string Center_lay
        {
            set { _center_lay = value; }
            get { return _center_lay; }
        }

        private string _right_lay;
        public string Right_lay
        {
            set { _right_lay = value; }
            get { return _right_lay; }
        }
        private System.Windows.Forms.Label file_lab;
        private System.Windows.Forms.TextBox textBox_file;
        private System.Windows.Forms.Button button_sel;
        private System.Windows.Forms.GroupBox groupBox_elev;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_mincant;
        private System.Windows.Forms.Label label_elev;
        private System.Windows.Forms.Label label_leftlayer;
        private System.Windows.Forms.TextBox textBox_leftlay;
        private System.Windows.Forms.Label label_centerlayer;
        private System.Windows.Forms.TextBox textBox_centerlay;
        private System.Windows.Forms.Label label_rightlayer;
        private System.Windows.Forms.TextBox textBox_rightlay;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_canc;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button left_button_layer;
        private System.Windows.Forms.Button center_button_layer;
        private System.Windows.Forms.Button right_button_layer;

        private Quatania.CDTranslatorMgd.IDizionarioMgd _diz = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("RailDataImport.dll");
    }
}
