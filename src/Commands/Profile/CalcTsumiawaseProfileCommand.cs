/*
 * Runs a Tsumiawase fare calculation against a stored profile. The caller fills a
 * CalcTsumiawaseProfileParam, whose CreateBody copies every field except Token into a
 * CalcTsumiawaseProfilePostBody and serialises it to JSON. The command then POSTs that JSON to the
 * profile/calc path with the token in the header. The server's distances and fares come back as
 * two lists in CalcTsumiawaseProfileResponse, whose setters flag the inherited IsUpdate. A
 * non-success status surfaces as an HttpStatusCodeException carrying the status code.
 */
using System.Runtime.Serialization;
using System.Text;

namespace VelveVik.Commands.Profile
{
    /// <summary>
    /// プロフィールによる積合せ計算のパラメータ。
    /// </summary>
    class CalcTsumiawaseProfileParam : BaseParam
    {
        #region Methods

        public StringBuilder AppendQuery(StringBuilder url)
        {
            // Adds nothing, because every input goes in the JSON body, so the URL is baseUrl plus
            // "profile/calc".
            return url;
        }

        public string CreateBody()
        {
            // Token is left out of the body because it is sent in the request header instead. The
            // JSON member names come from the DataMember attributes, so ProfileId is written as
            // "id". The same Records list instance is placed in the body, not a copy.
            return JsonUtility.Serialize<CalcTsumiawaseProfilePostBody>(new CalcTsumiawaseProfilePostBody()
            {
                ProfileId = this.ProfileId,
                Date = this.Date,
                OutputDistances = this.OutputDistances,
                Records = this.Records,
            });
        }

        #endregion

        #region Properties

        /// <summary>トークン。</summary>
        public string Token { get; set; }

        /// <summary>プロファイルID。</summary>
        public string ProfileId { get; set; }

        /// <summary>日付。</summary>
        public string Date { get; set; }

        /// <summary>距離を出力するか。</summary>
        public bool OutputDistances { get; set; }

        /// <summary>積合せレコードのリスト。</summary>
        public System.Collections.Generic.List<object[]> Records { get; set; }

        #endregion
    }

    /// <summary>
    /// プロフィールによる積合せ計算のポストボディ。
    /// </summary>
    [DataContract]
    class CalcTsumiawaseProfilePostBody
    {
        #region Properties

        /// <summary>プロファイルID。</summary>
        [DataMember(Name = "id")]
        public string ProfileId { get; set; }

        /// <summary>日付。</summary>
        [DataMember(Name = "date")]
        public string Date { get; set; }

        /// <summary>距離を出力するか。</summary>
        [DataMember(Name = "outputDistances")]
        public bool OutputDistances { get; set; }

        /// <summary>積合せレコードのリスト。</summary>
        [DataMember(Name = "records")]
        public System.Collections.Generic.List<object[]> Records { get; set; }

        #endregion
    }

    /// <summary>
    /// 積合せレコード。
    /// </summary>
    [DataContract]
    public class TsumiawaseProfileRecord
    {
        #region Properties

        /// <summary>キー。</summary>
        [DataMember(Name = "key")]
        public string Key { get; set; }

        /// <summary>重量。</summary>
        [DataMember(Name = "weight")]
        public double Weight { get; set; }

        /// <summary>距離。</summary>
        [DataMember(Name = "distance")]
        public double Distance { get; set; }

        /// <summary>開始住所コード。</summary>
        [DataMember(Name = "startAddressCode")]
        public string StartAddressCode { get; set; }

        /// <summary>終了住所コード。</summary>
        [DataMember(Name = "endAddressCode")]
        public string EndAddressCode { get; set; }

        #endregion
    }

    /// <summary>
    /// Both lists are read from the reply's distances and fares JSON members, and setting either
    /// one marks IsUpdate.
    /// </summary>
    [DataContract]
    class CalcTsumiawaseProfileResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// 距離リスト。
        /// </summary>
        [DataMember(Name = "distances")]
        public System.Collections.Generic.List<double> Distances
        {
            get { return this.distances_; }
            set
            {
                this.distances_ = value;
                this.IsUpdate = true;
            }
        }
        private System.Collections.Generic.List<double> distances_;

        /// <summary>
        /// 運賃リスト。
        /// </summary>
        [DataMember(Name = "fares")]
        public System.Collections.Generic.List<double> Fares
        {
            get { return this.fares_; }
            set
            {
                this.fares_ = value;
                this.IsUpdate = true;
            }
        }
        private System.Collections.Generic.List<double> fares_;

        #endregion
    }

    /// <summary>
    /// プロフィールによる積合せ計算コマンド。
    /// </summary>
    class CalcTsumiawaseProfileCommand : BaseCommand
    {
        #region Methods

        public CalcTsumiawaseProfileResponse Execute(System.Net.Http.HttpClient client, string baseUrl, CalcTsumiawaseProfileParam param)
        {
            var query = new StringBuilder();
            // Called before the try block, so an exception from AppendQuery does not pass through
            // the catch below.
            param.AppendQuery(query);
            try
            {
                var url = new StringBuilder(baseUrl);

                url.Append("profile/calc");
                url.Append(query);

                // StringContent encodes the JSON as UTF-8 and sets the Content-Type to
                // application/json with that charset.
                var body = new System.Net.Http.StringContent(param.CreateBody(), Encoding.UTF8, "application/json");

                var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, url.ToString());
                request.Headers.Add(HeaderName.Token, param.Token);
                request.Content = body;

                // .Result waits synchronously for the reply. If the send itself fails, the error
                // arrives wrapped in an AggregateException and is rethrown as it is.
                var response = client.SendAsync(request).Result;
                if (response.IsSuccessStatusCode)
                {
                    return this.DesirializeJsonResult<CalcTsumiawaseProfileResponse>(response);
                }
                else
                {
                    // A non-2xx reply is not parsed; for example, a 403 becomes an
                    // HttpStatusCodeException holding 403.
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
