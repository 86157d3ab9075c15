// The strongly typed wrapper of Resources.resx, as the resource generator writes it.
using System.Drawing;
using System.Resources;

namespace CDQtr.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("CDQtr.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap _new { get { return (Bitmap)ResourceManager.GetObject("new"); } }
        internal static Bitmap save { get { return (Bitmap)ResourceManager.GetObject("save"); } }
        internal static Bitmap ok { get { return (Bitmap)ResourceManager.GetObject("ok"); } }
        internal static Bitmap cancel { get { return (Bitmap)ResourceManager.GetObject("cancel"); } }
        internal static Bitmap _0 { get { return (Bitmap)ResourceManager.GetObject("0"); } }
        internal static Bitmap _1 { get { return (Bitmap)ResourceManager.GetObject("1"); } }
        internal static Bitmap _2 { get { return (Bitmap)ResourceManager.GetObject("2"); } }
        internal static Bitmap _3 { get { return (Bitmap)ResourceManager.GetObject("3"); } }
        internal static Bitmap _4 { get { return (Bitmap)ResourceManager.GetObject("4"); } }
        internal static Bitmap _5 { get { return (Bitmap)ResourceManager.GetObject("5"); } }
        internal static Bitmap _6 { get { return (Bitmap)ResourceManager.GetObject("6"); } }
        internal static Bitmap _7 { get { return (Bitmap)ResourceManager.GetObject("7"); } }
        internal static Bitmap _8 { get { return (Bitmap)ResourceManager.GetObject("8"); } }
        internal static Bitmap _9 { get { return (Bitmap)ResourceManager.GetObject("9"); } }
        internal static Bitmap A { get { return (Bitmap)ResourceManager.GetObject("A"); } }
        internal static Bitmap B { get { return (Bitmap)ResourceManager.GetObject("B"); } }
        internal static Bitmap C { get { return (Bitmap)ResourceManager.GetObject("C"); } }
        internal static Bitmap D { get { return (Bitmap)ResourceManager.GetObject("D"); } }
        internal static Bitmap E { get { return (Bitmap)ResourceManager.GetObject("E"); } }
        internal static Bitmap F { get { return (Bitmap)ResourceManager.GetObject("F"); } }
        internal static Bitmap G { get { return (Bitmap)ResourceManager.GetObject("G"); } }
        internal static Bitmap H { get { return (Bitmap)ResourceManager.GetObject("H"); } }
        internal static Bitmap I { get { return (Bitmap)ResourceManager.GetObject("I"); } }
        internal static Bitmap J { get { return (Bitmap)ResourceManager.GetObject("J"); } }
        internal static Bitmap K { get { return (Bitmap)ResourceManager.GetObject("K"); } }
        internal static Bitmap L { get { return (Bitmap)ResourceManager.GetObject("L"); } }
        internal static Bitmap M { get { return (Bitmap)ResourceManager.GetObject("M"); } }
        internal static Bitmap N { get { return (Bitmap)ResourceManager.GetObject("N"); } }
        internal static Bitmap O { get { return (Bitmap)ResourceManager.GetObject("O"); } }
        internal static Bitmap P { get { return (Bitmap)ResourceManager.GetObject("P"); } }
        internal static Bitmap Q { get { return (Bitmap)ResourceManager.GetObject("Q"); } }
        internal static Bitmap R { get { return (Bitmap)ResourceManager.GetObject("R"); } }
        internal static Bitmap S { get { return (Bitmap)ResourceManager.GetObject("S"); } }
        internal static Bitmap T { get { return (Bitmap)ResourceManager.GetObject("T"); } }
        internal static Bitmap U { get { return (Bitmap)ResourceManager.GetObject("U"); } }
        internal static Bitmap V { get { return (Bitmap)ResourceManager.GetObject("V"); } }
        internal static Bitmap W { get { return (Bitmap)ResourceManager.GetObject("W"); } }
        internal static Bitmap X { get { return (Bitmap)ResourceManager.GetObject("X"); } }
        internal static Bitmap Y { get { return (Bitmap)ResourceManager.GetObject("Y"); } }
        internal static Bitmap Z { get { return (Bitmap)ResourceManager.GetObject("Z"); } }
    }
}
