/*
 * Collects records in a list for a COM caller. Add builds one TsumiawaseRecord from five values
 * and appends it without checking them, so nulls and duplicate keys are kept. Count and Get read
 * the list back by zero-based index. COM sees only ITsumiawaseRecords, because no class interface
 * is generated.
 */
using System.Collections.Generic;

namespace VelveVik
{
    /// <summary>
    /// The rows of CalcTsumiawase, in the order they are added.
    /// </summary>
    [System.Runtime.InteropServices.Guid("67C427A7-2D5A-4387-9A30-4723D7B3F3F0")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ITsumiawaseRecords))]
    public class TsumiawaseRecords : ITsumiawaseRecords
    {
        private readonly List<TsumiawaseRecord> items_ = new List<TsumiawaseRecord>();

        public int Count
        {
            get { return items_.Count; }
        }

        public void Add(string key, double weight, double distance, string startAddressCode, string endAddressCode)
        {
            items_.Add(new TsumiawaseRecord { Key = key, Weight = weight, Distance = distance, StartAddressCode = startAddressCode, EndAddressCode = endAddressCode });
        }

        public TsumiawaseRecord Get(int index)
        {
            // The index must run from 0 to Count - 1; otherwise the List indexer throws
            // ArgumentOutOfRangeException.
            return items_[index];
        }
    }
}
