/*
 * Carries the Code and Message of AddDistance to COM callers, which reach it only through
 * IAddDistanceResult because no class interface is generated.
 */
namespace VelveVik
{
    /// <summary>
    /// Result of AddDistance.
    /// </summary>
    [System.Runtime.InteropServices.Guid("F3BB7F0D-DE0B-4291-8717-2F2053E5DE93")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IAddDistanceResult))]
    public class AddDistanceResult : IAddDistanceResult
    {
        public int Code { get; set; }

        public string Message { get; set; }
    }
}
