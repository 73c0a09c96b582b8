using System.Runtime.Serialization;
using System.Text;

namespace VelveVik.Commands
{
    /// <summary>
    /// 運賃表登録のパラメータ。
    /// </summary>
    class AddFareParam : UploadParam
    {
    }

    /// <summary>
    /// 運賃表登録のレスポンス。
    /// </summary>
    [DataContract]
    class AddFareResponse : BaseResponse
    {
    }

    /// <summary>
    /// 運賃表登録のコマンド。
    /// </summary>
    class AddFareCommand : BaseCommand
    {
        #region Methods

        /// <summary>
        /// Uploads a fare table as an octet-stream to "fare"; a non-success status throws
        /// HttpStatusCodeException.
        /// </summary>
        public AddFareResponse Execute(System.Net.Http.HttpClient client, string baseUrl, AddFareParam param)
        {
            var url = new StringBuilder(baseUrl);
            url.Append("fare");
            param.AppendQuery(url);

            return this.Post<AddFareResponse>(client, url.ToString(), param.Token, param.CreateContent());
        }

        #endregion
    }
}
