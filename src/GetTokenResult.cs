namespace VelveVik
{
    /// <summary>
    /// Result of GetToken. Token stays null when the call fails.
    /// </summary>
    [System.Runtime.InteropServices.Guid("C3AD2DF8-F966-46CA-864D-093E8B4DD119")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IGetTokenResult))]
    public class GetTokenResult : IGetTokenResult
    {
        public int Code { get; set; }

        public string Message { get; set; }

        public string Token { get; set; }
    }
}
