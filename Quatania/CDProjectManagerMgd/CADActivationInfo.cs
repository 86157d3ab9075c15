namespace Quatania.CDProjectManagerMgd
{
  /// <summary>How the CAD started a command: the argument of the parts' Start(int).</summary>
  public class CADActivationInfo
  {
    public enum ActivationTypes
    {
      CAD_ACTIONFULL = 0,
      CAD_ACTIONSHORT = 1,
    }
  }
}
