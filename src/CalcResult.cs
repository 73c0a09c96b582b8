/*
 * Carries a calculation outcome to COM callers: Code and Message from the service or an error
 * path, plus fare and distance lists that start empty, so readers find them non-null unless
 * reassigned.
 */
using System.Collections.Generic;

namespace VelveVik
{
    [System.Runtime.InteropServices.Guid("3F4807CA-0179-4B52-9520-79AEA6920E96")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ICalcResult))]
    public class CalcResult : ICalcResult
    {
        public int Code { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// 運賃
        /// </summary>
        public ResultList Fares { get; set; } = new ResultList();

        /// <summary>
        /// 距離
        /// </summary>
        public ResultList Distances { get; set; } = new ResultList();
    }
}
