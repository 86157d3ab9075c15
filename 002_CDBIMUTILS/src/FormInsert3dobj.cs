using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDBIMUTILS
{
  /// <summary>Choice of the 3D point object to insert. Declared for the build: the dialog is issue 3 of 3 of parts 001-002.</summary>
  public class FormInsert3dobj : Form
  {
    public string SelectedObjKey { get; set; } = "";
    public SinglePointObject SelectedSpecialObj { get; set; }

    public FormInsert3dobj(IDizionarioMgd diz, PointObjects pObjs)
    {
    }

    public int GetIportMode() { return 0; }
    public int GetWhereToFind() { return 0; }
  }
}
