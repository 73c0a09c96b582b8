/*
 * Carries the Code and Message of DeleteToken to COM callers, which reach it only through
 * IDeleteTokenResult because no class interface is generated.
 */
namespace VelveVik
{
    /// <summary>
    /// Result of DeleteToken.
    /// </summary>
    [System.Runtime.InteropServices.Guid("34AEA0F8-E715-4A6A-B232-6FC85F55FAA4")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IDeleteTokenResult))]
    public class DeleteTokenResult : IDeleteTokenResult
    {
        public int Code { get; set; }

        public string Message { get; set; }
    }
}
