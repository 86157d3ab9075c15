namespace WGATUtility.Properties
{
  /// <summary>The images of Resources.resx (blank placeholders).</summary>
  internal class Resources
  {
    private static System.Resources.ResourceManager resourceMan;

    internal static System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if (resourceMan == null)
          resourceMan = new System.Resources.ResourceManager("WGATUtility.Properties.Resources", typeof(Resources).Assembly);
        return resourceMan;
      }
    }

    internal static System.Drawing.Bitmap tiff { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tiff"); } }
    internal static System.Drawing.Bitmap asc { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("asc"); } }
    internal static System.Drawing.Bitmap next { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("next"); } }
    internal static System.Drawing.Bitmap import { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("import"); } }
    internal static System.Drawing.Bitmap wbGAT { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("wbGAT"); } }
    internal static System.Drawing.Bitmap copy { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("copy"); } }
  }
}
