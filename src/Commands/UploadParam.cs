using System.Text;

namespace VelveVik.Commands
{
    /// <summary>
    /// Parameters of an upload whose body is the file's bytes, with no query string.
    /// </summary>
    class UploadParam : BaseParam
    {
        #region Methods

        /// <summary>
        /// Adds nothing: the token goes in a header and the file in the body.
        /// </summary>
        public StringBuilder AppendQuery(StringBuilder url)
        {
            return url;
        }

        /// <summary>
        /// The file bytes are posted raw as the body.
        /// </summary>
        public byte[] CreateBody()
        {
            return this.File;
        }

        /// <summary>
        /// The body as an octet-stream content.
        /// </summary>
        public System.Net.Http.HttpContent CreateContent()
        {
            var body = new System.Net.Http.ByteArrayContent(this.CreateBody());
            body.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
            return body;
        }

        #endregion

        #region Properties

        /// <summary>トークン。</summary>
        public string Token { get; set; }

        /// <summary>ファイル。</summary>
        public byte[] File { get; set; }

        #endregion
    }
}
