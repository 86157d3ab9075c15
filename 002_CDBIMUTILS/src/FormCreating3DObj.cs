using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDBIMUTILS
{
  /// <summary>Builds the chosen 3D objects. Declared for the build: the dialog is issue 2 of 3 of parts 001-002.</summary>
  public class FormCreating3DObj : Form
  {
    public FormCreating3DObj(IDizionarioMgd diz, Model3D m3d, Hydraulics hyd)
    {
    }
  }
}
