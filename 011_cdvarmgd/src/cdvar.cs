/*
 * Entry points for CIVIL Design commands, each doing nothing unless the CD project manager reports
 * it is initialized. Start reads the variables through VarMgd and, only if that succeeds, shows
 * them in a modal FormCdVar; CDPlayer launches cdplayer.exe from the CD path.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;

namespace cdvarmgd
{
  public static class cdvar
  {

    public static void Start(int activationType)
    {
      if (!CDProjectManager.IsCDInizializzato())
        return;
      IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("cdvarmgd.dll");
      VarMgd vm = new VarMgd(diz);
      // A missing VARDEFCD.SET makes the read return 0, reported with a translated message.
      if (vm.LeggiVariabili() == 0)
      {
        MessageBox.Show(null, diz.TrMsg("Problemi nella lettura delle variabili di CIVIL Design!"), "CIVIL Design");
        return;
      }
      FormCdVar cdVar = new FormCdVar(diz, vm);
      cdVar.ShowDialog();
    }
    
    public static void CDPlayer(int activationType)
    {
      if (!CDProjectManager.IsCDInizializzato())
        return;
      string CDPlayerPath = CDProjectManager.Utils().GetCDPath() + "cdplayer.exe";
      if (!File.Exists(CDPlayerPath))
      {
        MessageBox.Show(null, "CDPlayer.exe non trovato!", "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      try
      {
        // A failed launch is reported with the exception message.
        Process.Start(CDPlayerPath);
      }
      catch (Exception iEx)
      {
        MessageBox.Show(iEx.Message);
      }
    }
  }
}
