/*
 * Holds one record of an integer order (Ordine), a length (Lung) and an area as plain read-write
 * properties, with no checks or derived values.
 */
namespace WGATUtility
{
    public class HortonElement
    {
        private int ordine;
        private double lung;
        private double area;

        public int Ordine
        {
            get { return ordine; }
            set { ordine = value; }
        }
        public double Lung
        {
            get { return lung; }
            set { lung = value; }
        }
        public double Area
        {
            get { return area; }
            set { area = value; }
        }
    }
}
