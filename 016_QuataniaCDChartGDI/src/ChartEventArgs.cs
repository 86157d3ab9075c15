/*
 * Carries the data of a value edit to ChartBand's modify handlers. ModifyValue fills NewValue,
 * Procedure, Serie and Point.
 */
using System;
using System.Drawing;
using Quatania.CDChartElements;

namespace Quatania.CDChartGDI
{
	public class ChartEventArgs : EventArgs
    {
        /// <summary>
        /// Position reported by the band during a drag, passed unchanged.
        /// </summary>
        private PointF _newValue;
        private IChartProcedure _procedure;
        private IChartSerie _serie;
        private IChartSeriePoint _point;
        /// <summary>
        /// ChartBand.ModifyValue does not set the three prog values, so they remain 0 unless the
        /// creator sets them.
        /// </summary>
        private double _newIniProg;
        private double _newEndProg;
        private double _newCurrentProg;

        public PointF NewValue
		{
			get
			{
				return _newValue;
			}
			set
			{
				_newValue = value;
			}
		}
		public IChartProcedure Procedure
		{
			get
			{
				return _procedure;
			}
			set
			{
				_procedure = value;
			}
		}
		public IChartSerie Serie
		{
			get
			{
				return _serie;
			}
			set
			{
				_serie = value;
			}
		}
		public IChartSeriePoint Point
		{
			get
			{
				return _point;
			}
			set
			{
				_point = value;
			}
		}
        public double NewIniProg
        {
            get
            {
                return _newIniProg;
            }
            set
            {
                _newIniProg = value;
            }
        }
        public double NewEndProg
        {
            get
            {
                return _newEndProg;
            }
            set
            {
                _newEndProg = value;
            }
        }
        public double NewCurrentProg
        {
            get
            {
                return _newCurrentProg;
            }
            set
            {
                _newCurrentProg = value;
            }
        }
    }
}
