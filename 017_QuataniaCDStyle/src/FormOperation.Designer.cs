using System.ComponentModel;
using System.Windows.Forms;

namespace Quatania.CDStyle
{
    partial class FormOperation
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private IContainer components;
        private Label labelSerie;
        private CheckedListBox checkedListBoxSerie;
        private Label labelOperation;
        private ComboBox comboBoxOperation;
        private Button buttonOk;
        private Button buttonCancel;
        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOperation));
            this.labelSerie = new System.Windows.Forms.Label();
            this.checkedListBoxSerie = new System.Windows.Forms.CheckedListBox();
            this.labelOperation = new System.Windows.Forms.Label();
            this.comboBoxOperation = new System.Windows.Forms.ComboBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelSerieName = new System.Windows.Forms.Label();
            this.textBoxSerieName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelSerie
            // 
            resources.ApplyResources(this.labelSerie, "labelSerie");
            this.labelSerie.Name = "labelSerie";
            // 
            // checkedListBoxSerie
            // 
            this.checkedListBoxSerie.CheckOnClick = true;
            this.checkedListBoxSerie.FormattingEnabled = true;
            resources.ApplyResources(this.checkedListBoxSerie, "checkedListBoxSerie");
            this.checkedListBoxSerie.Name = "checkedListBoxSerie";
            this.checkedListBoxSerie.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSerie_ItemCheck);
            // 
            // labelOperation
            // 
            resources.ApplyResources(this.labelOperation, "labelOperation");
            this.labelOperation.Name = "labelOperation";
            // 
            // comboBoxOperation
            // 
            this.comboBoxOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperation.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxOperation, "comboBoxOperation");
            this.comboBoxOperation.Name = "comboBoxOperation";
            this.comboBoxOperation.SelectedIndexChanged += new System.EventHandler(this.comboBoxOperation_SelectedIndexChanged);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Enabled = false;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelSerieName
            // 
            resources.ApplyResources(this.labelSerieName, "labelSerieName");
            this.labelSerieName.Name = "labelSerieName";
            // 
            // textBoxSerieName
            // 
            resources.ApplyResources(this.textBoxSerieName, "textBoxSerieName");
            this.textBoxSerieName.Name = "textBoxSerieName";
            this.textBoxSerieName.TextChanged += new System.EventHandler(this.textBoxSerieName_TextChanged);
            // 
            // FormOperation
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.textBoxSerieName);
            this.Controls.Add(this.labelSerieName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.comboBoxOperation);
            this.Controls.Add(this.labelOperation);
            this.Controls.Add(this.checkedListBoxSerie);
            this.Controls.Add(this.labelSerie);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOperation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Label labelSerieName;
        private TextBox textBoxSerieName;
    }
}
