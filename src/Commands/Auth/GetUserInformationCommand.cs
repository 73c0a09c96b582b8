/*
 * Fetches the account's limits and usage with a GET to the information path. It returns them as a
 * GetUserInformationResponse, or throws with the HTTP status code when the reply is not a success.
 * The request carries no token header and no query, so only the settings already on the HttpClient
 * that is passed in go with it.
 */
using System.Runtime.Serialization;
using System.Text;

namespace VelveVik.Commands.Auth
{
    /// <summary>
    /// Each property is filled from the JSON member named in its DataMember attribute. ExpiryDate
    /// stays the raw string from the reply and is not parsed into a date.
    /// </summary>
    [DataContract]
    class GetUserInformationResponse : BaseResponse
    {
        /// <summary>
        /// 名前。
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 有効期限。
        /// </summary>
        [DataMember(Name = "expiryDate")]
        public string ExpiryDate { get; set; }

        /// <summary>
        /// 最大トークン数。
        /// </summary>
        [DataMember(Name = "maxToken")]
        public int MaxToken { get; set; }

        /// <summary>
        /// 最大計算回数。
        /// </summary>
        [DataMember(Name = "maxCalcCount")]
        public int MaxCalcCount { get; set; }

        /// <summary>
        /// 計算回数。
        /// </summary>
        [DataMember(Name = "calcCount")]
        public int CalcCount { get; set; }

        /// <summary>
        /// 最大計算レコード数。
        /// </summary>
        [DataMember(Name = "maxCalcRecord")]
        public int MaxCalcRecord { get; set; }

        /// <summary>
        /// 最大運賃表最大サイズ。
        /// </summary>
        [DataMember(Name = "maxTariff")]
        public int MaxTariff { get; set; }

        /// <summary>
        /// 最大距離呈最大サイズ。
        /// </summary>
        [DataMember(Name = "maxDistance")]
        public int MaxDistance { get; set; }

        /// <summary>
        /// 最大プロファイル最大サイズ。
        /// </summary>
        [DataMember(Name = "maxProfile")]
        public int MaxProfile { get; set; }
    }

    /// <summary>
    /// ユーザ情報取得のコマンド。
    /// </summary>
    class GetUserInformationCommand : BaseCommand
    {
        #region Methods

        public GetUserInformationResponse Execute(System.Net.Http.HttpClient client, string baseUrl)
        {
            // Stays empty, so appending it below changes nothing, and the URL is baseUrl followed
            // directly by "information".
            var query = new StringBuilder();
            try
            {
                var url = new StringBuilder(baseUrl);

                url.Append("information");
                url.Append(query);

                var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, url.ToString());

                var response = client.SendAsync(request).Result;
                if (response.IsSuccessStatusCode)
                {
                    return this.DesirializeJsonResult<GetUserInformationResponse>(response);
                }
                else
                {
                    // Any non-success status, such as 401 or 500, becomes an
                    // HttpStatusCodeException holding that number, and the catch below passes it
                    // on unchanged.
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
