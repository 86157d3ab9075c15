using Quatania.ProjectManager;

namespace Quatania.CDLabels
{
  public static class CDLabelsUtils
  {
    private static CDLabelsStili stili;

    // gli stili di <CD>CDLabels\Styles; eccezione se la cartella o un file non si leggono
    public static ICDLabels_Observable getStili()
    {
      stili = new CDLabelsStili(CDProjectManager.Utils().GetCDPath() + "CDLabels\\Styles");
      return stili;
    }

    public static void liberaRisorse()
    {
      stili?.liberaRisorse();
      stili = null;
    }
  }
}
