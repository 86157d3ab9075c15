/*
 * A user control wrapping one check box. Offsets reads and writes the box's checked state directly
 * and stores no copy of its own.
 */
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDIFCApp
{
    public partial class UC_AlignmentSet : UserControl
    {
        #region membri
        IDizionarioMgd diz;
        #endregion

        public UC_AlignmentSet(IDizionarioMgd _diz)
        {
            InitializeComponent();
        }

        public bool Offsets 
        { 
            set 
            { 
                ck_offset.Checked = value;
            }
            get
            {
                return ck_offset.Checked;
            }
        }

    }
}
