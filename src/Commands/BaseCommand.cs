using System.Net.Http;
using System.Runtime.Serialization.Json;

namespace VelveVik.Commands
{
    /// <summary>
    /// Base of every command.
    /// </summary>
    class BaseCommand
    {
        #region Methods

        /// <summary>
        /// Reads the JSON body of the answer into T.
        /// </summary>
        protected T DesirializeJsonResult<T>(HttpResponseMessage response)
        {
            using (var stream = response.Content.ReadAsStreamAsync().Result)
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }

        /// <summary>
        /// Posts the body to the URL with the token in the header; a non-success status throws
        /// HttpStatusCodeException.
        /// </summary>
        protected T Post<T>(HttpClient client, string url, string token, HttpContent body)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Headers.Add(HeaderName.Token, token);
            request.Content = body;

            var response = client.SendAsync(request).Result;
            if (response.IsSuccessStatusCode)
            {
                return this.DesirializeJsonResult<T>(response);
            }
            throw new HttpStatusCodeException((int)response.StatusCode);
        }

        #endregion
    }
}
