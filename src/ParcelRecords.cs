/*
 * Collects parcel rows for CalcParcel in the order added, exposed to COM through Count, Add and
 * Get so that callers walk the rows by index.
 */
using System.Collections.Generic;

namespace VelveVik
{
    /// <summary>
    /// The rows of CalcParcel, in the order they are added.
    /// </summary>
    [System.Runtime.InteropServices.Guid("E398E141-6A9C-4F23-922A-664EE05D8411")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IParcelRecords))]
    public class ParcelRecords : IParcelRecords
    {
        private readonly List<ParcelRecord> items_ = new List<ParcelRecord>();

        public int Count
        {
            get { return items_.Count; }
        }

        public void Add(double weight, double size, string startAddressCode, string endAddressCode)
        {
            // Unlike the area and code rows, a parcel row has no key, only weight, size and two
            // address codes.
            items_.Add(new ParcelRecord { Weight = weight, Size = size, StartAddressCode = startAddressCode, EndAddressCode = endAddressCode });
        }

        public ParcelRecord Get(int index)
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from List.
            return items_[index];
        }
    }
}
