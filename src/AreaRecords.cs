/*
 * Collects area rows for CalcArea in the order added, exposed to COM through Count, Add and Get so
 * that callers walk the rows by index.
 */
using System.Collections.Generic;

namespace VelveVik
{
    /// <summary>
    /// The rows of CalcArea, in the order they are added.
    /// </summary>
    [System.Runtime.InteropServices.Guid("FDACD8E0-22F7-437A-939C-52686320F0E7")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IAreaRecords))]
    public class AreaRecords : IAreaRecords
    {
        private readonly List<AreaRecord> items_ = new List<AreaRecord>();

        public int Count
        {
            get { return items_.Count; }
        }

        public void Add(string key, double weight, string addressCode)
        {
            // Each call appends a new AreaRecord, so duplicate keys stay as separate rows.
            items_.Add(new AreaRecord { Key = key, Weight = weight, AddressCode = addressCode });
        }

        public AreaRecord Get(int index)
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from List.
            return items_[index];
        }
    }
}
