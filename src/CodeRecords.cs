/*
 * Collects special-code rows for CalcCode in the order added, exposed to COM through Count, Add
 * and Get so that callers walk the rows by index.
 */
using System.Collections.Generic;

namespace VelveVik
{
    /// <summary>
    /// The rows of CalcCode, in the order they are added. Add's third argument is the code.
    /// </summary>
    [System.Runtime.InteropServices.Guid("EA346DB7-6B5C-4792-905D-61CABEFF5103")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ICodeRecords))]
    public class CodeRecords : ICodeRecords
    {
        private readonly List<CodeRecord> items_ = new List<CodeRecord>();

        public int Count
        {
            get { return items_.Count; }
        }

        public void Add(string key, double weight, string addressCode)
        {
            // The parameter named addressCode is stored in the record's Code property.
            items_.Add(new CodeRecord { Key = key, Weight = weight, Code = addressCode });
        }

        public CodeRecord Get(int index)
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from List.
            return items_[index];
        }
    }
}
