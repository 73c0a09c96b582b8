namespace VelveVik
{
    /// <summary>
    /// Result of GetUserInformation. When a call fails, only Code and Message are filled and every
    /// count stays at zero, so a zero limit does not mean the account has no quota.
    /// </summary>
    [System.Runtime.InteropServices.Guid("4A85B324-DBD4-4C00-82E2-B994624DCD7F")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IGetUserInformationResult))]
    public class GetUserInformationResult: IGetUserInformationResult
    {
        /// <summary>
        /// エラーコードを取得します
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// エラーメッセージを取得します
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// ユーザー名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 有効期限
        /// </summary>
        public string ExpiryDate { get; set; }

        /// <summary>
        /// 最大発行トークン数
        /// </summary>
        public int MaxToken { get; set; }

        /// <summary>
        /// 最大計算回数（CalcCount）
        /// </summary>
        public int MaxCalcCount { get; set; }

        /// <summary>
        /// 計算使用回数（CalcCount）
        /// </summary>
        public int CalcCount { get; set; }

        /// <summary>
        /// 最大計算レコード数
        /// </summary>
        public int MaxCalcRecord { get; set; }

        /// <summary>
        /// 最大運賃表登録数
        /// </summary>
        public int MaxTariff { get; set; }

        /// <summary>
        /// 最大距離表登録数
        /// </summary>
        public int MaxDistance { get; set; }

        /// <summary>
        /// 最大計算プロファイル登録数
        /// </summary>
        public int MaxProfile { get; set; }
    }
}
