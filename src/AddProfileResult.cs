/*
 * Carries the Code and Message of AddProfile to COM callers, which reach it only through
 * IAddProfileResult because no class interface is generated.
 */
namespace VelveVik
{
    /// <summary>
    /// Result of AddProfile.
    /// </summary>
    [System.Runtime.InteropServices.Guid("E1EEFDA2-418B-4498-9E4E-5A567F6D2823")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IAddProfileResult))]
    public class AddProfileResult : IAddProfileResult
    {
        public int Code { get; set; }

        public string Message { get; set; }
    }
}
