using System.Runtime.Serialization;
using System.Text;

namespace VelveVik.Commands.Profile
{
    /// <summary>
    /// Parameters of a profile calculation that answers fares only (parcel, area, code).
    /// </summary>
    class CalcFaresProfileParam : BaseParam
    {
        #region Methods

        /// <summary>
        /// Adds nothing: every field of this request travels in the JSON body.
        /// </summary>
        public StringBuilder AppendQuery(StringBuilder url)
        {
            return url;
        }

        public string CreateBody()
        {
            // The token is kept out of the body and is sent as a header by the command.
            return JsonUtility.Serialize<CalcFaresProfilePostBody>(new CalcFaresProfilePostBody()
            {
                ProfileId = this.ProfileId,
                Date = this.Date,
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

        /// <summary>レコードのリスト。</summary>
        public System.Collections.Generic.List<object[]> Records { get; set; }

        #endregion
    }

    /// <summary>
    /// 運賃のみの計算のポストボディ。
    /// </summary>
    [DataContract]
    class CalcFaresProfilePostBody
    {
        #region Properties

        /// <summary>プロファイルID。</summary>
        [DataMember(Name = "id")]
        public string ProfileId { get; set; }

        /// <summary>日付。</summary>
        [DataMember(Name = "date")]
        public string Date { get; set; }

        /// <summary>レコードのリスト。</summary>
        [DataMember(Name = "records")]
        public System.Collections.Generic.List<object[]> Records { get; set; }

        #endregion
    }

    /// <summary>
    /// Response of a fares-only calculation; the setter raises IsUpdate.
    /// </summary>
    [DataContract]
    class CalcFaresProfileResponse : BaseResponse
    {
        #region Properties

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
    /// Base of the fares-only calculation commands.
    /// </summary>
    class CalcFaresProfileCommand : BaseCommand
    {
        #region Methods

        /// <summary>
        /// Posts the records as JSON to the path; a non-success status throws
        /// HttpStatusCodeException.
        /// </summary>
        protected CalcFaresProfileResponse Execute(System.Net.Http.HttpClient client, string baseUrl, string path, CalcFaresProfileParam param)
        {
            var url = new StringBuilder(baseUrl);
            url.Append(path);
            param.AppendQuery(url);

            var body = new System.Net.Http.StringContent(param.CreateBody(), Encoding.UTF8, "application/json");
            return this.Post<CalcFaresProfileResponse>(client, url.ToString(), param.Token, body);
        }

        #endregion
    }

    /// <summary>
    /// プロフィールによる宅配計算のパラメータ。Records: Weight, Size, StartAddressCode, EndAddressCode.
    /// </summary>
    class CalcParcelProfileParam : CalcFaresProfileParam
    {
    }

    /// <summary>
    /// プロフィールによる宅配計算コマンド。
    /// </summary>
    class CalcParcelProfileCommand : CalcFaresProfileCommand
    {
        public CalcFaresProfileResponse Execute(System.Net.Http.HttpClient client, string baseUrl, CalcParcelProfileParam param)
        {
            return this.Execute(client, baseUrl, "profile/calc/parcel", param);
        }
    }

    /// <summary>
    /// プロフィールによる地域別計算のパラメータ。Records: Key, Weight, AddressCode.
    /// </summary>
    class CalcAreaProfileParam : CalcFaresProfileParam
    {
    }

    /// <summary>
    /// プロフィールによる地域別計算コマンド。
    /// </summary>
    class CalcAreaProfileCommand : CalcFaresProfileCommand
    {
        public CalcFaresProfileResponse Execute(System.Net.Http.HttpClient client, string baseUrl, CalcAreaProfileParam param)
        {
            return this.Execute(client, baseUrl, "profile/calc/area", param);
        }
    }

    /// <summary>
    /// プロフィールによる特殊コード計算のパラメータ。Records: Key, Weight, Code.
    /// </summary>
    class CalcCodeProfileParam : CalcFaresProfileParam
    {
    }

    /// <summary>
    /// プロフィールによる特殊コード計算コマンド。
    /// </summary>
    class CalcCodeProfileCommand : CalcFaresProfileCommand
    {
        public CalcFaresProfileResponse Execute(System.Net.Http.HttpClient client, string baseUrl, CalcCodeProfileParam param)
        {
            return this.Execute(client, baseUrl, "profile/calc/code", param);
        }
    }
}
