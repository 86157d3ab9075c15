/*
 * Small modal dialog that asks for a style name. The constructor translates the designer captions,
 * OK and Cancel close the dialog through their DialogResult, and StyleName returns the text box
 * content as typed, which may be empty.
 */
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDStyle
{
    public partial class FormNewStyle : Form
    {
        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");

        public FormNewStyle()
        {
            InitializeComponent();
            Text = _diz.TrMsg(Text);
            buttonCancel.Text = _diz.TrMsg(buttonCancel.Text);
            buttonOk.Text = _diz.TrMsg(buttonOk.Text);
            label1.Text = _diz.TrMsg(label1.Text);
        }

        public string StyleName
        {
            get { return textBoxStyleName.Text; }
        }
    }
}
