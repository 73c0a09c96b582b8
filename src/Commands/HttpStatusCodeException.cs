using System;

namespace VelveVik.Commands
{
    /// <summary>
    /// Thrown by a command when the service answers with a non-success HTTP status.
    /// </summary>
    class HttpStatusCodeException : Exception
    {
        public HttpStatusCodeException(int statusCode)
            : base($"HTTP status {statusCode}")
        {
            this.StatusCode = statusCode;
        }

        /// <summary>
        /// HTTPステータスコード。
        /// </summary>
        public int StatusCode { get; }
    }
}
