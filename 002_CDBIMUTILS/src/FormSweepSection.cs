using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDBIMUTILS
{
  /// <summary>Sweep of a section along a path. Declared for the build: the dialog is issue 2 of 3 of parts 001-002.</summary>
  public class FormSweepSection : Form
  {
    public FormSweepSection(IDizionarioMgd diz, string cdPath)
    {
    }
  }
}
