namespace VelveVik
{
    /// <summary>
    /// One special code row. FareBridge sends it as Key, Weight, Code in that order.
    /// </summary>
    [System.Runtime.InteropServices.Guid("6A985465-0993-4C17-9C78-271D07F66150")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ICodeRecord))]
    public class CodeRecord : ICodeRecord
    {
        public string Key { get; set; }

        public double Weight { get; set; }

        public string Code { get; set; }
    }
}
