// Stand-in for the feature symbology of DotSpatial.Symbology (DotSpatial 1.x): line and polygon
// schemes whose categories pick features by a filter expression "[Field] = value".
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;

namespace DotSpatial.Symbology
{
    public interface ILegendItem
    {
        string LegendText { get; set; }
    }

    public abstract class FeatureCategory : ILegendItem
    {
        public string FilterExpression { get; set; }
        public string LegendText { get; set; }
        internal Color Fill, Outline;
        internal double Width;

        /// <summary>True when the row meets the filter "[Field] = value" (no filter: every row).</summary>
        internal bool Matches(DataRow row)
        {
            if (string.IsNullOrEmpty(FilterExpression)) return true;
            // Only the single form "[Field] = value" is understood here, split at the first ']'
            // and the first '='. DotSpatial evaluates the filter as a DataTable expression, so it
            // also accepts other operators and AND/OR.
            int close = FilterExpression.IndexOf(']'), eq = FilterExpression.IndexOf('=');
            string field = FilterExpression.Substring(1, close - 1);
            string value = FilterExpression.Substring(eq + 1).Trim().Trim('\'');
            object cell = row[field];
            double a, b;
            if (cell is IConvertible && !(cell is string) && double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out b))
            {
                a = Convert.ToDouble(cell);
                return Math.Abs(a - b) <= 1e-9 * Math.Max(1, Math.Abs(b));
            }
            return Convert.ToString(cell) == value;
        }
    }

    public class LineCategory : FeatureCategory
    {
        public LineCategory(Color color, double width) { Outline = color; Width = width; }
    }

    public class PolygonCategory : FeatureCategory
    {
        public PolygonCategory(Color fillColor, Color outlineColor, double outlineWidth) { Fill = fillColor; Outline = outlineColor; Width = outlineWidth; }
    }

    public interface IFeatureScheme
    {
        IEnumerable<FeatureCategory> GetCategories();
    }

    public class FeatureScheme<T> : IFeatureScheme where T : FeatureCategory
    {
        public List<T> Categories { get; private set; }
        public FeatureScheme() { Categories = new List<T>(); }
        public void AddCategory(T category) { Categories.Add(category); }
        public IEnumerable<FeatureCategory> GetCategories() { return Categories; }
    }

    public class LineScheme : FeatureScheme<LineCategory> { }

    public class PolygonScheme : FeatureScheme<PolygonCategory> { }

    /// <summary>One fill and outline for every polygon of a layer.</summary>
    public class PolygonSymbolizer
    {
        internal Color Fill, Outline;
        public PolygonSymbolizer(Color fillColor, Color outlineColor) { Fill = fillColor; Outline = outlineColor; }
    }
}
