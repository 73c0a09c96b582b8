using System.Runtime.Serialization;
using System.Text;

namespace VelveVik.Commands.Profile
{
    /// <summary>
    /// プロファイル登録のパラメータ。
    /// </summary>
    class AddProfileParam : UploadParam
    {
    }

    /// <summary>
    /// プロファイル登録のレスポンス。
    /// </summary>
    [DataContract]
    class AddProfileResponse : BaseResponse
    {
    }

    /// <summary>
    /// プロファイル登録のコマンド。
    /// </summary>
    class AddProfileCommand : BaseCommand
    {
        #region Methods

        /// <summary>
        /// Uploads a profile as an octet-stream to "profile"; a non-success status throws
        /// HttpStatusCodeException.
        /// </summary>
        public AddProfileResponse Execute(System.Net.Http.HttpClient client, string baseUrl, AddProfileParam param)
        {
            var url = new StringBuilder(baseUrl);
            url.Append("profile");
            param.AppendQuery(url);

            return this.Post<AddProfileResponse>(client, url.ToString(), param.Token, param.CreateContent());
        }

        #endregion
    }
}
