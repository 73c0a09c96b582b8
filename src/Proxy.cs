/*
 * Groups proxy type, host, port, user and password; IsSameValue compares all five with ==, so
 * strings match only exactly, and a null argument throws.
 */
namespace VelveVik
{
    internal class Proxy
    {
        public bool IsSameValue(Proxy other)
        {
            return Type == other.Type
                && Host == other.Host && Port == other.Port
                && User == other.User && Password == other.Password;
        }

        public ProxyType Type { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public string User { get; set; }

        public string Password { get; set; }
    }
}
