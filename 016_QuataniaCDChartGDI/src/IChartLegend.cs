/*
 * Contract for a band legend: a description and flags for showing series text and lines, over an
 * editable, indexed list of LegendElement entries.
 */
using Quatania.CDChartElements;

namespace Quatania.CDChartGDI
{
    public interface IChartLegend : IChartDrawableObject
    {
        #region Public methods
        string Description { get; set;}
        bool ShowSerieText { get; set;}
        bool ShowSerieLine { get; set; }
        LegendElement this[int index] { get; set;}
        int AddElement(LegendElement element);
        void InsertElement(int index, LegendElement element);
        void RemoveElement(int index);
        int Count();
        #endregion
    }
}
