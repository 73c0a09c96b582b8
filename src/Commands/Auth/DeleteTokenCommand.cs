/*
 * Sends a DELETE to the server's token path with the token in a request header, then returns the
 * parsed reply or throws with the status code. DeleteTokenParam carries the token,
 * DeleteTokenCommand builds and sends the request, and DeleteTokenResponse is the empty reply
 * type. IsAliveCommand uses the same URL with GET, so the HTTP method is the only thing that
 * separates checking a token from deleting it.
 */
using System.Runtime.Serialization;
using System.Text;

namespace VelveVik.Commands.Auth
{
    /// <summary>
    /// 計算トークン削除のパラメータ。
    /// </summary>
    class DeleteTokenParam : BaseParam
    {
        /// <summary>
        /// Adds nothing, so the query stays empty and the URL is just baseUrl followed by "token".
        /// </summary>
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
    /// 計算トークン削除のレスポンス。
    /// </summary>
    [DataContract]
    class DeleteTokenResponse : BaseResponse
    {
    }

    /// <summary>
    /// 計算トークン削除のコマンド。
    /// </summary>
    class DeleteTokenCommand : BaseCommand
    {
        #region Methods

        public DeleteTokenResponse Execute(System.Net.Http.HttpClient client, string baseUrl, DeleteTokenParam param)
        {
            var query = new StringBuilder();
            param.AppendQuery(query);
            try
            {
                var url = new StringBuilder(baseUrl);

                // baseUrl must end with its own separator, because "token" is appended directly:
                // "api/" gives "api/token", but "api" gives "apitoken".
                url.Append("token");
                url.Append(query);

                var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Delete, url.ToString());
                request.Headers.Add(HeaderName.Token, param.Token);

                var response = client.SendAsync(request).Result;
                if (response.IsSuccessStatusCode)
                {
                    return this.DesirializeJsonResult<DeleteTokenResponse>(response);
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
