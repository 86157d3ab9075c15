namespace Quatania.CDFoundationMix
{
  /// <summary>
  /// Classes of the CD objects: the integer that follows the application name in their xdata, and
  /// the kind of a section collection (ISezioniMgd.Inizializza).
  /// </summary>
  public enum coreClass
  {
    CD_CLS_TRACCIATO = 5001,
    CD_CLS_SEZ = 5020,
    CD_CLS_SEZ1 = 5021,
    CD_CLS_CARTIGLIO_PROFILO = 5030,
    CD_CLS_SEZ_PLAN = 5101,
    CD_CLS_SEZ_PLAN1 = 5102,
    CD_CLS_SEZ_NLONG = 5103,
    CD_CLS_SEZ_PROF = 5104,
    CD_CLS_SEZ_PROF1 = 5105,
    CD_CLS_PROFILO = 5031,
    CD_CLS_CARTIGLIO_SEZIONE = 5040,
  }
}
