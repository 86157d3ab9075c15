/*
 * Defines the contract for a whole chart: an indexed collection of IChartBand items, added either
 * as ready bands or built from an IChartProcedure, plus the progressive range, colours, fonts,
 * legend and scaling settings that apply to it. Because it extends IChartDrawableObject, the chart
 * is also drawn and receives mouse input. Callers wire up behaviour by passing ChartDelegates
 * callbacks to the Set...Handler methods.
 */
using System.Drawing;
using Quatania.CDChartElements;

namespace Quatania.CDChartGDI
{
    public interface IChart: IChartDrawableObject
    {
        #region Public methods
        IChartBand this[int index] { get; set;}
        int AddChartBand(IChartBand band);
        int AddChartBand(IChartProcedure proc);
        void Dimension(int height, int width);
        /// <summary>
        /// Of the progressive bounds, only IniVisibleProg can be read back; IniProg, EndProg and
        /// CurrentProg are write-only here.
        /// </summary>
        double IniProg { set; }
        double EndProg { set; }
        double IniVisibleProg { get; set; }
        double CurrentProg { set; }
        int Count { get; }
        void InsertChartBand(int position, IChartBand chartBand);
        void RemoveChartBand(int position);
        void RemoveChartBand(string procedureName);
        void RemoveChartBandByIndex(int index);
        void ScaleFactor(double factor);
        void Title(Font style, string title);
        /// <summary>
        /// The four setters from here to 48 match the same-named setters on IChartBand, while
        /// SetProgHandler has no band counterpart.
        /// </summary>
        void SetInvalidateHandler(ChartDelegates.ChartInvalidateHandler invHandler);
        void SetModifyValueHandler(ChartDelegates.ChartModifyValueHandler modValHandler);
        void SetEndModifyValueHandler(ChartDelegates.ChartEndModifyValueHandler modEndValHandler);
        void SetDataRequestHandler(ChartDelegates.ChartDataRequestHandler dataReqHandler);
        void SetProgHandler(ChartDelegates.ChartProgChangedHandler progHandler);
        void UpdateValue(double val, bool isValid);
        void ZoomAll();
        void Clear();
        Color Background { set; }
        Color GridColor { set; }
        Color TextColor { set;}
        bool Legend { set; }
        int LegendWidth { set;}
        Color CurrentProgColor { set;}
        Font BandFont { set; }
        bool Labels { get;  set;}
        bool FitHeight { get; set;}
        float StepH {  get; set;}
        float GetDataWidth();
        double GetEndVisibleProg();
        float GetFirstProg();

        /// <summary>
        /// Highlights a band
        /// </summary>
        /// <param name="proc"></param>
        void HighlightBand(IChartProcedure proc);
        #endregion
    }
}
