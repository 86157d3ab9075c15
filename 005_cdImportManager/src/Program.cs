/*
 * Starts the import form from the command line. With no arguments it behaves as "-file". "-RTP"
 * runs form.RTP without showing any window and turns its result into exit code 0 or 1.
 * "-SHP_import" and "-CALCDEM" pass the second argument, or "" when there is none, to the form
 * before it runs.
 */
using System;
using System.Windows.Forms;

namespace cdImportManager
{
    static class Program
    {
        /// <summary>
        /// cdImportManager raster | -file | -SHP_import shapefile | -CALCDEM dem | -WBT files... | -RTP raster polygons
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length == 0)
            {
                args = new string[] { "-file" };
            }
            ImportForm form = new ImportForm(args);
            string file = args.Length > 1 ? args[1] : "";
            if (args[0] == "-RTP")
            {
                return form.RTP() ? 0 : 1;
            }
            if (args[0] == "-SHP_import")
            {
                form.SHP_Import_FileName = file;
            }
            else if (args[0] == "-CALCDEM")
            {
                form.Calcdem_Filename = file;
            }
            Application.Run(form);
            return 0;
        }
    }
}
