using System.Collections.Generic;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDBIMUTILS
{
  /// <summary>Loft options and layers. Declared for the build: the dialog is issue 2 of 3 of parts 001-002.</summary>
  public class FormCDLoft : Form
  {
    public FormCDLoft(IDizionarioMgd diz, SortedDictionary<string, bool> layers)
    {
    }

    public bool GetRuled() { return false; }
    public int GetNormal() { return 0; }
    public bool FiltroLayer() { return false; }
  }
}
