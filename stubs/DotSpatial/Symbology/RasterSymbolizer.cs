// Stand-in for the raster symbology of DotSpatial.Symbology (DotSpatial 1.x): a colour scheme of
// equal-interval categories between the raster's minimum and maximum, each a ramp from its low to
// its high colour; NoData cells are transparent.
using System.Collections.Generic;
using System.Drawing;
using DotSpatial.Data;

namespace DotSpatial.Symbology
{
    public interface IColorCategory : ILegendItem
    {
        Color LowColor { get; set; }
        Color HighColor { get; set; }
        double Minimum { get; set; }
        double Maximum { get; set; }
    }

    public class ColorCategory : IColorCategory
    {
        public string LegendText { get; set; }
        public Color LowColor { get; set; }
        public Color HighColor { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
    }

    public interface IColorScheme
    {
        List<IColorCategory> Categories { get; }
    }

    public class ColorScheme : IColorScheme
    {
        public List<IColorCategory> Categories { get; private set; }
        public ColorScheme() { Categories = new List<IColorCategory>(); }
    }

    public interface IRasterSymbolizer
    {
        IColorScheme Scheme { get; }
        Color GetColor(double value);
    }

    public class RasterSymbolizer : IRasterSymbolizer
    {
        private static readonly Color[] ramp = { Color.FromArgb(0, 128, 64), Color.FromArgb(128, 192, 64), Color.FromArgb(240, 220, 100), Color.FromArgb(170, 110, 50), Color.FromArgb(250, 250, 250) };
        private readonly double noData;

        public IColorScheme Scheme { get; private set; }

        public RasterSymbolizer(IRaster raster)
        {
            noData = raster.NoDataValue;
            double min = raster.Minimum, max = raster.Maximum, step = (max - min) / (ramp.Length - 1);
            Scheme = new ColorScheme();
            for (int i = 0; i < ramp.Length - 1; i++)
            {
                double lo = min + i * step, hi = i == ramp.Length - 2 ? max : lo + step;
                Scheme.Categories.Add(new ColorCategory { Minimum = lo, Maximum = hi, LowColor = ramp[i], HighColor = ramp[i + 1], LegendText = lo.ToString("0.##") + " - " + hi.ToString("0.##") });
            }
        }

        public Color GetColor(double value)
        {
            if (value == noData || double.IsNaN(value)) return Color.Transparent;
            List<IColorCategory> cats = Scheme.Categories;
            IColorCategory c = cats.Find(k => value <= k.Maximum) ?? cats[cats.Count - 1];
            if (value < c.Minimum) value = c.Minimum;
            double t = c.Maximum > c.Minimum ? (value - c.Minimum) / (c.Maximum - c.Minimum) : 0;
            if (t > 1) t = 1;
            return Color.FromArgb((int)(c.LowColor.R + t * (c.HighColor.R - c.LowColor.R)), (int)(c.LowColor.G + t * (c.HighColor.G - c.LowColor.G)), (int)(c.LowColor.B + t * (c.HighColor.B - c.LowColor.B)));
        }
    }
}
