/*
 * Gives typed access to the bitmaps stored in the assembly's embedded resource set
 * "cdImportManager.Properties.Resources".
 */
namespace cdImportManager.Properties
{
    /// <summary>The toolbar images of the import form (Resources.resx).</summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// The manager is created on the first read and kept in resourceMan, so every later
        /// property call reuses the same ResourceManager.
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("cdImportManager.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// GetObject returns null for a name that is not in the resources, and the cast then gives
        /// null; an entry that is not a bitmap makes the cast throw.
        /// </summary>
        private static System.Drawing.Bitmap Get(string name) { return (System.Drawing.Bitmap)ResourceManager.GetObject(name); }

        internal static System.Drawing.Bitmap open { get { return Get("open"); } }
        internal static System.Drawing.Bitmap settings { get { return Get("settings"); } }
        internal static System.Drawing.Bitmap import_shape { get { return Get("import_shape"); } }
        internal static System.Drawing.Bitmap select { get { return Get("select"); } }
        internal static System.Drawing.Bitmap import { get { return Get("import"); } }
        internal static System.Drawing.Bitmap contour { get { return Get("contour"); } }
        internal static System.Drawing.Bitmap image { get { return Get("image"); } }
    }
}
