using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDTranslatorMgd;

namespace CDBIMUTILS
{
  /// <summary>Sections and layers to loft. Declared for the build: the dialog is issue 2 of 3 of parts 001-002.</summary>
  public class TestFormLoftSections : Form
  {
    public TestFormLoftSections(List<ISezioneMgd> sezioni, List<Tuple<string, bool>> layers, IDizionarioMgd diz)
    {
    }

    public bool GetUnisci() { return false; }
  }
}
