/*
 * Holds one parcel's weight, size and start and end address codes as settable properties for COM
 * clients; CalcParcel sends them in the order Weight, Size, StartAddressCode, EndAddressCode.
 */
namespace VelveVik
{
    [System.Runtime.InteropServices.Guid("7424F9A5-9252-44BD-B633-086686623681")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IParcelRecord))]
    public class ParcelRecord : IParcelRecord
    {
        public double Weight { get; set; }

        public double Size { get; set; }

        public string StartAddressCode { get; set; }

        public string EndAddressCode { get; set; }
    }
}
