/*
 * Uploads a distance-table file to the distance path as raw bytes. AddDistanceParam supplies the
 * token for the header, the file bytes for the body and the A1Format flag for the query string.
 * AddDistanceCommand assembles these into one POST, then parses the reply or throws with the
 * status code.
 */
using System.Runtime.Serialization;
using System.Text;

namespace VelveVik.Commands.Distance
{
    /// <summary>
    /// 距離呈登録のパラメータ。
    /// </summary>
    class AddDistanceParam : BaseParam
    {
        #region Methods

        public StringBuilder AppendQuery(StringBuilder url)
        {
            // first starts as true because a1format is the only parameter, and it is passed by
            // reference so the inherited helper can update it.
            bool first = true;
            // true is sent as "1" and false as "0".
            this.AppendQuery(url, "a1format", this.A1Format ? "1" : "0", ref first);
            return url;
        }

        public byte[] CreateBody()
        {
            // Returns the same array, not a copy. A null File makes the ByteArrayContent
            // constructor throw ArgumentNullException.
            return this.File;
        }

        #endregion

        #region Properties

        /// <summary>トークン。</summary>
        public string Token { get; set; }

        /// <summary>ファイル。</summary>
        public byte[] File { get; set; }

        /// <summary>A1形式か。</summary>
        public bool A1Format { get; set; }

        #endregion
    }

    /// <summary>
    /// 距離呈登録のポストデータ。
    /// </summary>
    [DataContract]
    class AddDistanceBody
    {
        #region Properties

        /// <summary>ファイルです。</summary>
        [DataMember(Name = "file")]
        public byte[] File { get; set; }

        #endregion
    }

    /// <summary>
    /// The reply has no members of its own beyond those BaseResponse declares.
    /// </summary>
    [DataContract]
    class AddDistanceResponse : BaseResponse
    {
    }

    /// <summary>
    /// 距離呈登録のコマンド。
    /// </summary>
    class AddDistanceCommand : BaseCommand
    {
        #region Methods

        public AddDistanceResponse Execute(System.Net.Http.HttpClient client, string baseUrl, AddDistanceParam param)
        {
            var query = new StringBuilder();
            param.AppendQuery(query);

            try
            {
                var url = new StringBuilder(baseUrl);

                url.Append("distance");
                url.Append(query);

                var body = new System.Net.Http.ByteArrayContent(param.CreateBody());
                // The body is the file's bytes as they are, so the content type is octet-stream
                // rather than JSON.
                body.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");

                var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, url.ToString());
                request.Headers.Add(HeaderName.Token, param.Token);
                request.Content = body;

                var response = client.SendAsync(request).Result;
                if (response.IsSuccessStatusCode)
                {
                    return this.DesirializeJsonResult<AddDistanceResponse>(response);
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
