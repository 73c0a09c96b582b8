/*
 * Carries a token check's outcome to COM callers: Code and Message, plus IsAlive, which stays
 * false unless the service reports the token as available.
 */
namespace VelveVik
{
    [System.Runtime.InteropServices.Guid("E075E451-61F4-43EE-9CC4-D0FD3F4F23DD")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IIsAliveResult))]
    public class IsAliveResult: IIsAliveResult
    {
        public int Code { get; set; }

        public string Message { get; set; }

        public bool IsAlive { get; set; }
    }
}
