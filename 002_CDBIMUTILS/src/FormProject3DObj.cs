using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDBIMUTILS
{
  /// <summary>Choice of the model's 3D objects to build or delete. Declared for the build: the dialog is issue 2 of 3 of parts 001-002.</summary>
  public class FormProject3DObj : Form
  {
    public bool DeleteObj3D { get; set; }

    public FormProject3DObj(IDizionarioMgd diz, Model3D m3d, Hydraulics hyd)
    {
    }
  }
}
