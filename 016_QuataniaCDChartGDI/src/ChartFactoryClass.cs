using Quatania.CDChartElements;

namespace Quatania.CDChartGDI
{
	/// <summary>
	/// Creates a new instance on every call; nothing is shared between callers.
	/// </summary>
	public class ChartFactoryClass
	{
		public ChartFactoryClass()
		{
		}
		/// <summary>
		/// Returns the ChartFactoryClass object implemantation
		/// </summary>
		/// <returns>ChartFactoryClass object reference</returns>
		public static ChartFactoryClass GetFactory()
		{
			return new ChartFactoryClass();
		}
		/// <summary>
		/// Returns a IChart implementation
		/// </summary>
		/// <returns>IChart implementation</returns>
		public IChart GetChart()
		{
			return new Chart();
		}
	}
}
