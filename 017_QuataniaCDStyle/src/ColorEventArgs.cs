/*
 * Holds one RGB color as a string, empty until a caller sets it.
 */
namespace Quatania.CDStyle
{
    public class ColorEventArgs
    {
        private string _RGBColor = "";
        public string RGBColor
        {
            get { return _RGBColor; }
            set { _RGBColor = value; }
        }
    }
}
