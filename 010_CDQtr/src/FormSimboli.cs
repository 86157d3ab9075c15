/*
 * Shows a dialog with a 4×9 grid of symbol images for the digits 0–9 and the letters A–Z, and lets
 * the user pick one of them. The values array matches the grid cell by cell, so the row and column
 * of the selected cell give its character through TextSimbolo, and GetImageSimbolo returns the
 * same cell's image. Callers can preselect a symbol with setCellFromSimbolo before showing the
 * dialog. A double-click closes it with OK and Escape closes it with Cancel. GetImageDaSimbolo
 * maps a character to its image without creating a form.
 */
using System.Drawing;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;
using CDQtr.Properties;

namespace CDQtr
{
    public partial class FormSimboli : Form
    {
        /// <summary>
        /// Indexed [row, column], while the grid indexer below is [column, row]: "C" sits at
        /// values[1,3] and its image at dataGridView1[3,1]. Any change here must be made to the
        /// constructor's image placement as well.
        /// </summary>
        private string[,] values= new string[,] { 
            { "0", "1", "2", "3", "4", "5", "6", "7", "8" },
            { "9", "A", "B", "C", "D", "E", "F", "G", "H" }, 
            { "I", "J", "K", "L", "M", "N", "O", "P", "Q" },
            { "R", "S", "T", "U", "V", "W", "X", "Y", "Z" } 
        };

        /// <summary>
        /// Created as a field initializer, so it exists before the constructor body translates the
        /// title and the cancel button text.
        /// </summary>
        IDizionarioMgd _diz1 = IDizionarioFactoryMgd.getFactory().getDizionario("cdrilievo.dll");
    
        public FormSimboli()
        {
                // Must run first, because it creates the grid, its nine image columns and the
                // buttons that the following lines use.
                InitializeComponent();

                Text = _diz1.TrMsg("Scegli simbolo");
                b_Annulla.Text= _diz1.TrMsg("Annulla");


            // Four rows across the nine designer columns give the 36 cells filled below; the
            // designer disables user-added rows, so no empty extra row appears.
            dataGridView1.Rows.Add(4);

            dataGridView1[0, 0].Value = Resources._0;
            dataGridView1[1, 0].Value = Resources._1;
            dataGridView1[2, 0].Value = Resources._2;
            dataGridView1[3, 0].Value = Resources._3;
            dataGridView1[4, 0].Value = Resources._4;
            dataGridView1[5, 0].Value = Resources._5;
            dataGridView1[6, 0].Value = Resources._6;
            dataGridView1[7, 0].Value = Resources._7;
            dataGridView1[8, 0].Value = Resources._8;
            dataGridView1[0, 1].Value = Resources._9;
            dataGridView1[1, 1].Value = Resources.A;
            dataGridView1[2, 1].Value = Resources.B;
            dataGridView1[3, 1].Value = Resources.C;
            dataGridView1[4, 1].Value = Resources.D;
            dataGridView1[5, 1].Value = Resources.E;
            dataGridView1[6, 1].Value = Resources.F;
            dataGridView1[7, 1].Value = Resources.G;
            dataGridView1[8, 1].Value = Resources.H;
            dataGridView1[0, 2].Value = Resources.I;
            dataGridView1[1, 2].Value = Resources.J;
            dataGridView1[2, 2].Value = Resources.K;
            dataGridView1[3, 2].Value = Resources.L;
            dataGridView1[4, 2].Value = Resources.M;
            dataGridView1[5, 2].Value = Resources.N;
            dataGridView1[6, 2].Value = Resources.O;
            dataGridView1[7, 2].Value = Resources.P;
            dataGridView1[8, 2].Value = Resources.Q;
            dataGridView1[0, 3].Value = Resources.R;
            dataGridView1[1, 3].Value = Resources.S;
            dataGridView1[2, 3].Value = Resources.T;
            dataGridView1[3, 3].Value = Resources.U;
            dataGridView1[4, 3].Value = Resources.V;
            dataGridView1[5, 3].Value = Resources.W;
            dataGridView1[6, 3].Value = Resources.X;
            dataGridView1[7, 3].Value = Resources.Y;
            dataGridView1[8, 3].Value = Resources.Z;

            // Keeps the OK/Annulla panel hidden, so a choice is made only through the grid events
            // wired below.
            splitContainer1.Panel2Collapsed = true;
            dataGridView1.Size = new Size(300, 135);

            // Hooked on the grid rather than the form, so Escape is caught while the grid has
            // focus.
            dataGridView1.KeyDown += FormSimboli_KeyDown;
            dataGridView1.CellDoubleClick += DataGridView1_CellDoubleClick;

        }


        /// <summary>
        /// A double-click also selects the clicked cell, so TextSimbolo afterwards returns that
        /// cell's character.
        /// </summary>
        void DataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();

        }



        void FormSimboli_KeyDown(object sender, KeyEventArgs e)
        {
           if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Reads the first selected cell, and the grid allows only one. A cell must be selected:
        /// with none, SelectedCells[0] throws.
        /// </summary>
        public string TextSimbolo
        {
            get
            {
                return values[dataGridView1.SelectedCells[0].RowIndex, dataGridView1.SelectedCells[0].ColumnIndex];
            }
        }


        /// <summary>
        /// Returns the Image stored in the selected cell. The same one-selected-cell requirement as
        /// TextSimbolo applies.
        /// </summary>
        public Image GetImageSimbolo()
        {
            int indexrow = dataGridView1.SelectedCells[0].RowIndex;
            int indexcol = dataGridView1.SelectedCells[0].ColumnIndex;
            return (Image)dataGridView1[indexcol, indexrow].Value;
        }

        /// <summary>
        /// Checks all 36 entries. Since the characters are unique, at most one cell gets selected,
        /// and an unknown symbol leaves the selection unchanged.
        /// </summary>
        public void setCellFromSimbolo(string simbolo)
        {
            for (int i = 0; i < values.GetLength(0); i++)
            {
                for (int k = 0; k < values.GetLength(1); k++)
                {
                    if (values[i, k] == simbolo)
                    {
                        dataGridView1[k, i].Selected = true;
                    }
                }
            }
        }

       

        /// <summary>
        /// Uses the same character-to-resource pairs as the grid. The comparison is case-sensitive,
        /// so "a" matches nothing.
        /// </summary>
        public static Image GetImageDaSimbolo(string simbolo)
        {

            if (simbolo == "0")
              return Resources._0;

            if (simbolo == "1") 
                return Resources._1;

            if (simbolo == "2") 
                return Resources._2;
            if (simbolo == "3") 
                return Resources._3;
            if (simbolo == "4") 
                return Resources._4;
            if (simbolo == "5") 
                return Resources._5;
            if (simbolo == "6") 
                return Resources._6;
            if (simbolo == "7") 
                return Resources._7;
            if (simbolo == "8") 
                return Resources._8;
            if (simbolo == "9") 
                return Resources._9;
            if (simbolo == "A") 
                return Resources.A;
            if (simbolo == "B") 
                return Resources.B;
            if (simbolo == "C") 
                return Resources.C;
            if (simbolo == "D") 
                return Resources.D;
            if (simbolo == "E") 
                return Resources.E;
            if (simbolo == "F") 
                return Resources.F;
            if (simbolo == "G") 
                return Resources.G;
            if (simbolo == "H") 
                return Resources.H;
            if (simbolo == "I") 
                return Resources.I;
            if (simbolo == "J") 
                return Resources.J;
            if (simbolo == "K") 
                return Resources.K;
            if (simbolo == "L") 
                return Resources.L;
            if (simbolo == "M") 
                return Resources.M;
            if (simbolo == "N") 
                return Resources.N;
            if (simbolo == "O") 
                return Resources.O;
            if (simbolo == "P") 
                return Resources.P;
            if (simbolo == "Q") 
                return Resources.Q;
            if (simbolo == "R") 
                return Resources.R;
            if (simbolo == "S") 
                return Resources.S;
            if (simbolo == "T") 
                return Resources.T;
            if (simbolo == "U") 
                return Resources.U;
            if (simbolo == "V") 
                return Resources.V;
            if (simbolo == "W") 
                return Resources.W;
            if (simbolo == "X") 
                return Resources.X;
            if (simbolo == "Y") 
                return Resources.Y;
            if (simbolo == "Z") 
                return Resources.Z;

            // Any other input, including null or lowercase letters, falls through to the image for
            // "1".
            return Resources._1;
        }

    }


}
