using System.Runtime.Serialization;

namespace VelveVik.Commands
{
    /// <summary>
    /// Base of every command's response: the service's error code and message.
    /// </summary>
    [DataContract]
    class BaseResponse
    {
        #region Properties

        /// <summary>
        /// エラーコード。0 は成功。
        /// </summary>
        [DataMember(Name = "errorCode")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// エラーメッセージ。
        /// </summary>
        [DataMember(Name = "errorMessage")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Raised by the setters of the responses when their value was read from the answer.
        /// </summary>
        public bool IsUpdate { get; set; }

        #endregion
    }
}
