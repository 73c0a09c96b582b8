/*
 * Holds calculated values as doubles in the order added; callers read them by index from 0 to
 * Count-1, as the example's List helper does.
 */
using System.Collections.Generic;

namespace VelveVik
{
    /// <summary>
    /// Values of a calculation, one per record, in the records' order.
    /// </summary>
    [System.Runtime.InteropServices.Guid("B6B2F155-4D98-4D5E-AD4D-90C5A31A4BA3")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IResultList))]
    public class ResultList : IResultList
    {
        private readonly List<double> items_ = new List<double>();

        public int Count
        {
            get { return items_.Count; }
        }

        public void Add(double value)
        {
            // Values are appended as given, with no check for duplicates or NaN.
            items_.Add(value);
        }

        public double Get(int index)
        {
            return items_[index];
        }
    }
}
