namespace VelveVik
{
    /// <summary>
    /// One tsumiawase row. FareBridge sends it as Key, Weight, Distance, StartAddressCode,
    /// EndAddressCode in that order.
    /// </summary>
    [System.Runtime.InteropServices.Guid("2A5B9913-E653-4D3D-8540-0E5384369D59")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ITsumiawaseRecord))]
    public class TsumiawaseRecord : ITsumiawaseRecord
    {
        public string Key { get; set; }

        public double Weight { get; set; }

        public double Distance { get; set; }

        public string StartAddressCode { get; set; }

        public string EndAddressCode { get; set; }
    }
}
