using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace VelveVik.Commands
{
    /// <summary>
    /// JSON helpers for the request bodies.
    /// </summary>
    static class JsonUtility
    {
        /// <summary>
        /// Serializes a [DataContract] object to a JSON string.
        /// </summary>
        public static string Serialize<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
