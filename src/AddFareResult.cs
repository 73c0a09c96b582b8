/*
 * Carries the Code and Message of AddFare to COM callers, which reach it only through
 * IAddFareResult because no class interface is generated.
 */
namespace VelveVik
{
    /// <summary>
    /// Result of AddFare.
    /// </summary>
    [System.Runtime.InteropServices.Guid("AFC666D5-638A-4DC5-A2DE-CE0C5B8F649D")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IAddFareResult))]
    public class AddFareResult : IAddFareResult
    {
        public int Code { get; set; }

        public string Message { get; set; }
    }
}
