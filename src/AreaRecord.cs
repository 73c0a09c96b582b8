namespace VelveVik
{
    /// <summary>
    /// One area row. FareBridge sends it as Key, Weight, AddressCode in that order.
    /// </summary>
    [System.Runtime.InteropServices.Guid("392121E4-B282-487A-80C2-7732BE69C143")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IAreaRecord))]
    public class AreaRecord : IAreaRecord
    {
        public string Key { get; set; }

        public double Weight { get; set; }

        public string AddressCode { get; set; }
    }
}
