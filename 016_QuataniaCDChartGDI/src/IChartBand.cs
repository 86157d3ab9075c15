using System.Drawing;
using Quatania.CDChartElements;

namespace Quatania.CDChartGDI
{
    public interface IChartBand : IChartDrawableObject
    {
        #region Public methods

        /// <summary>
        /// Show or hide the legend with serie descriptions.
        /// </summary>
        bool Legend{ set;}
        /// <summary>
        /// Width of legend in pixels.
        /// </summary>
        int LegendWidth { set;}
        /// <summary>
        /// Height of chartband.
        /// </summary>
        double Height {get; set;} 
        /// <summary>
        /// Text alignment of labels.
        /// </summary>
        /// <param name="alignment"></param>
        /// <param name="style"></param>
        void TextMode(ChartTextAlignment alignment, ChartTextStyle style);
        /// <summary>
        /// Text color of labels.
        /// </summary>
        Color TextColor{ set;}
        /// <summary>
        /// Color of grid behind series.
        /// </summary>
        Color GridColor{ set;}
        /// <summary>
        /// Color of the marker drawn at the current progressive.
        /// </summary>
        Color CurrentProgColor{ set;}
        /// <summary>
        /// Initial value of progressive interval of displayed data.
        /// </summary>
        double IniProg { set;}
        /// <summary>
        /// Initial value of progressive visible interval of displayed data.
        /// </summary>
        double IniVisibleProg { set;}
        /// <summary>
        /// End value of progressive interval of displayed data.
        /// </summary>
        double EndProg { set;}
        /// <summary>
        /// Current progressive.
        /// </summary>
        double CurrentProg { set;}        
        /// <summary>
        /// Area where band content are drawed.
        /// </summary>
        RectangleF DrawArea { get;set;}        
        /// <summary>
        /// Color of the grip drawn for resizing the band.
        /// </summary>
        Color GripColor{ set;}
        Color BackgroundColor { set;}       
        /// <summary>
        /// Pixels per progressive unit before the scale factor; the X pixel is progressive * ScaleX
        /// * ScaleFactor.
        /// </summary>
        float ScaleX { set; }

        /// <summary>
        /// Zoom factor multiplied with ScaleX.
        /// </summary>
        double ScaleFactor { set;}
        Font BandFont { set;}

        /// <summary>
        /// The data source drawn by the band; bands index its series and points.
        /// </summary>
        IChartProcedure Procedure { get;set;}

        void SetInvalidateHandler(ChartDelegates.ChartInvalidateHandler invHandler);
        void SetModifyValueHandler(ChartDelegates.ChartModifyValueHandler modValHandler);
        void SetEndModifyValueHandler(ChartDelegates.ChartEndModifyValueHandler modEndValHandler);
        void SetDataRequestHandler(ChartDelegates.ChartDataRequestHandler dataReqHandler);
        /// <summary>
        /// Pushes a value and its validity flag to the band.
        /// </summary>
        void UpdateVal(double val, bool isValid);
        /// <summary>
        /// Rebuilds the legend from the current procedure.
        /// </summary>
        void UpdateLegend();
        bool Labels { get; set;}
        bool FitHeight { get; set;}
        /// <summary>
        /// Vertical step height used when laying out the band.
        /// </summary>
        float StepH {  set;}
        /// <summary>
        /// Get progressive limits
        /// </summary>
        /// <param name="ini">Left progressive</param>
        /// <param name="end">Right progressive</param>
        void GetProgLimits(out float ini, out float end);
        
        /// <summary>
        /// Gets the highlight value. If the band is highlighted, it draws a different border color.
        /// </summary>
        bool Highlighted { get;set;}

        #endregion
    }
}
