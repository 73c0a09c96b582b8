/*
 * Holds the header name that token-bearing commands put the token under.
 */
namespace VelveVik
{
    static class HeaderName
    {
        /// <summary>
        /// トークン。
        /// </summary>
        public const string Token = "X-ACT-FARE-Token";
    }
}
