/*
 * Creates the concrete band for a procedure from its ChartType. GetFactory returns a new factory
 * on each call.
 */
using Quatania.CDChartElements;

namespace Quatania.CDChartGDI
{
	public class ChartBandFactoryClass
	{
		public ChartBandFactoryClass()
		{
		}
		/// <summary>
		/// Returns the ChartBandFactoryClass object implemantation
		/// </summary>
		/// <returns>ChartBandFactoryClass object reference</returns>
		public static ChartBandFactoryClass GetFactory()
		{
			return new ChartBandFactoryClass();
        }
		/// <summary>
		/// Returns a IChartBand implementation
		/// </summary>
		/// <param name="procedure">procedure to be rendered in the band</param>
		/// <returns>IChartBand implementation</returns>
		public IChartBand GetChartBand(IChartProcedure procedure)
		{
            // For a chart type not listed below, the method returns null, so callers must check
            // the result before using the band.
            IChartBand chartBand = null;
			switch(procedure.ChartType)
			{
				case CDChartType.ChartBarOrizR:
					// Every band receives the procedure in its constructor, which builds the
					// legend straight away.
					chartBand = new BarChartBand(procedure);
					break;
				case CDChartType.ChartCake:
					chartBand = new CakeChartBand(procedure);
					break;
				case CDChartType.ChartProgressive:
					chartBand = new ProgressiveChartBand(procedure);
					break;
				case CDChartType.ChartHectMetriche:
					chartBand = new HectometerChartBand(procedure);
					break;
				case CDChartType.ChartHistogram:
					chartBand = new  HistogramChartBand(procedure);
					break;
                case CDChartType.ChartPolyline:
                    chartBand = new PolylineChartBand(procedure);
                    break;
                case CDChartType.ChartTangentTrans:
                    chartBand = new  TangentTransChartBand(procedure);
					break;
                case CDChartType.ChartNumericValue:
                    chartBand = new NumericValueChartBand(procedure);
                    break;
				default:
					break;
			}
            return chartBand;
		}
	}
}
