/*
 * Asks the server whether a token is still valid by sending a GET to the token path with the token
 * in the X-ACT-FARE-Token header. IsAliveParam supplies the token, the command sends the request,
 * and IsAliveResponse carries the answer in IsAvailable. DeleteTokenCommand sends to the same URL
 * with DELETE, so the HTTP method is what separates the two calls.
 */
using System.Runtime.Serialization;
using System.Text;

namespace VelveVik.Commands.Auth
{
    /// <summary>
    /// 計算トークン検証のパラメータ。
    /// </summary>
    class IsAliveParam : BaseParam
    {
        public StringBuilder AppendQuery(StringBuilder url)
        {
            return url;
        }

        #region Properties

        /// <summary>
        /// トークン。
        /// </summary>
        public string Token { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// 計算トークン検証のレスポンス。
    /// </summary>
    [DataContract]
    class IsAliveResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// 有効であるか。
        /// </summary>
        [DataMember(Name = "isAvailable")]
        public bool IsAvailable { get; set; }

        #endregion
    }

    /// <summary>
    /// 計算トークン検証のコマンド。
    /// </summary>
    class IsAliveCommand : BaseCommand
    {
        #region Methods

        public IsAliveResponse Execute(System.Net.Http.HttpClient client, string baseUrl, IsAliveParam param)
        {
            var query = new StringBuilder();
            param.AppendQuery(query);
            try
            {
                var url = new StringBuilder(baseUrl);

                url.Append("token");
                url.Append(query);

                var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, url.ToString());
                // The token travels only in this header, and the URL stays baseUrl plus "token"
                // because AppendQuery adds nothing.
                request.Headers.Add(HeaderName.Token, param.Token);

                var response = client.SendAsync(request).Result;
                if (response.IsSuccessStatusCode)
                {
                    return this.DesirializeJsonResult<IsAliveResponse>(response);
                }
                else
                {
                    throw new HttpStatusCodeException((int)response.StatusCode);
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
