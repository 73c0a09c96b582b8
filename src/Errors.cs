/*
 * Defines a fixed set of library error codes, each paired with a Japanese message, as static
 * instances. The codes are grouped by hundreds: 9000s for general communication failures, 9100s
 * for user information and token calls, 9200s for uploads, and 9300s for calculations.
 */
namespace VelveVik
{
    /// <summary>
    /// The library's own error codes and messages, returned as Code and Message when a call does
    /// not reach a service answer.
    /// </summary>
    internal class Errors
    {
        /// <summary>
        /// Codes 9000 and 9001 are not tied to a single call: one is a deliberately forced failure
        /// and the other a server error answer.
        /// </summary>
        public static readonly Errors ForceFailed = new Errors(9000, "強制的に通信を失敗させました。");
        public static readonly Errors HttpStatusCodeError = new Errors(9001, "サーバーがエラーを返しました。");
        public static readonly Errors GetUserInformationException = new Errors(9101, "ユーザー情報の取得に失敗しました。");
        public static readonly Errors GetTokenException = new Errors(9102, "計算用トークンの取得に失敗しました。");
        public static readonly Errors IsAliveException = new Errors(9103, "計算用トークンの確認に失敗しました。");
        public static readonly Errors DeleteTokenException = new Errors(9104, "計算用トークンの削除に失敗しました。");
        public static readonly Errors AddFareException = new Errors(9201, "運賃表の登録に失敗しました。");
        public static readonly Errors AddDistanceException = new Errors(9202, "距離表の登録に失敗しました。");
        public static readonly Errors AddProfileException = new Errors(9203, "計算プロファイルの登録に失敗しました。");
        /// <summary>
        /// Each calculation kind has its own code, from 9301 for tsumiawase through 9304 for
        /// special codes.
        /// </summary>
        public static readonly Errors CalcTsumiawaseException = new Errors(9301, "積合せ運賃の計算に失敗しました。");
        public static readonly Errors CalcParcelException = new Errors(9302, "宅配便運賃の計算に失敗しました。");
        public static readonly Errors CalcAreaException = new Errors(9303, "地域別運賃の計算に失敗しました。");
        public static readonly Errors CalcCodeException = new Errors(9304, "特殊コード運賃の計算に失敗しました。");

        /// <summary>
        /// The constructor is private, so the static fields above are the only instances that can
        /// exist.
        /// </summary>
        private Errors(int code, string message)
        {
            Code = code;
            Message = message;
        }

        /// <summary>
        /// エラーコード。
        /// </summary>
        public int Code { get; }

        /// <summary>
        /// エラーメッセージ。
        /// </summary>
        public string Message { get; }
    }
}
