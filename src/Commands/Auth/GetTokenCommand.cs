/*
 * Requests a calculation token by POSTing to the token path with no body, then returns the parsed
 * reply or throws with the status code. The no-query Execute overload passes an empty string to
 * the query overload, so both overloads produce baseUrl plus "token". Unlike the other token
 * commands, this request adds no token header.
 */
using System.Runtime.Serialization;
using System.Text;

namespace VelveVik.Commands.Auth
{
    [DataContract]
    class GetTokenResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// トークン。
        /// </summary>
        [DataMember(Name = "token")]
        public string Token
        {
            get { return this.token_; }
            set
            {
                this.token_ = value;
                // Every assignment, including one made while the reply is parsed, sets the
                // inherited IsUpdate flag.
                this.IsUpdate = true;
            }
        }
        private string token_;

        #endregion
    }

    /// <summary>
    /// 計算トークン取得のコマンド。
    /// </summary>
    class GetTokenCommand : BaseCommand
    {
        #region Methods

        public GetTokenResponse Execute(System.Net.Http.HttpClient client, string baseUrl)
        {
            var query = new StringBuilder();
            return Execute(client, baseUrl, query.ToString());
        }

        public GetTokenResponse Execute(System.Net.Http.HttpClient client, string baseUrl, string query)
        {
            try
            {
                var url = new StringBuilder(baseUrl);

                url.Append("token");
                url.Append(query);

                // .Result blocks until the reply arrives, and a failed send surfaces as an
                // AggregateException rather than as its inner exception.
                var response = client.PostAsync(url.ToString(), null).Result;
                if (response.IsSuccessStatusCode)
                {
                    return this.DesirializeJsonResult<GetTokenResponse>(response);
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
