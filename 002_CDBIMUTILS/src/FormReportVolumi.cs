using System.Collections.Generic;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDBIMUTILS
{
  /// <summary>Report of cut and fill volumes. Declared for the build: the dialog is issue 3 of 3 of parts 001-002.</summary>
  public class FormReportVolumi : Form
  {
    public FormReportVolumi(IDizionarioMgd diz, List<VolumeReport> report)
    {
    }
  }
}
