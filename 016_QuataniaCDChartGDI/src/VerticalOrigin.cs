namespace Quatania.CDChartGDI
{
    /// <summary>
    /// Vertical origin value.
    /// </summary>
    public enum VerticalOrigin
    {
        /// <summary>
        /// Top.
        /// </summary>
        Top,
        /// <summary>
        /// Middle.
        /// </summary>
        Middle,
        /// <summary>
        /// Bottom.
        /// </summary>
        Bottom
    }
}
