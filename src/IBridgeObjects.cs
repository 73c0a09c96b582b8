using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace VelveVik
{
	/// <summary>
	/// 通信方法。
	/// </summary>
	[ComVisible(true)]
	public enum ProxyType
	{
		/// <summary>
		/// プロキシ設定を行わない。
		/// </summary>
		None = 0,

		/// <summary>
		/// システムのプロキシ設定を使用する。
		/// </summary>
		UseSystem = 1,

		/// <summary>
		/// カスタム設定を使用する。
		/// </summary>
		Custom = 2,
	}

	/// <summary>
	/// WebAPIライブラリのインターフェイス。
	/// </summary>
	[Guid("667906B3-98FF-4E6C-AC46-6CE3CD435056")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IFareBridge
	{
		/// <summary>
		/// 強制通信失敗。
		/// </summary>
		bool DebugFail { get; set; }

		/// <summary>
		/// ユーザID。
		/// </summary>
		string UserId { get; set; }

		/// <summary>
		/// パスワード。
		/// </summary>
		string Password { get; set; }

		/// <summary>
		/// パス。
		/// </summary>
		string Url { get; set; }

		/// <summary>
		/// 通信方法。
		/// </summary>
		int ProxyType { get; set; }

		/// <summary>
		/// プロキシのユーザID。
		/// </summary>
		string ProxyId { get; set; }

		/// <summary>
		/// プロキシのパスワード。
		/// </summary>
		string ProxyPassword { get; set; }

		/// <summary>
		/// プロキシのホスト。
		/// </summary>
		string ProxyHost { get; set; }

		/// <summary>
		/// プロキシのポート。
		/// </summary>
		int ProxyPort { get; set; }

		/// <summary>
		/// 繰り返し回数。
		/// </summary>
		int MaxRetryNum { get; set; }

		/// <summary>
		/// 繰り返し時間の待機。
		/// </summary>
		int RetryWaitTime { get; set; }

		/// <summary>
		/// ユーザー情報を取得します。
		/// </summary>
		[Description("ユーザー情報を取得します。")]
		GetUserInformationResult GetUserInformation();

		/// <summary>
		/// 計算用トークンを取得します。
		/// </summary>
		/// <returns>計算用トークン。</returns>
		[Description("計算用トークンを取得します。")]
		GetTokenResult GetToken();

		/// <summary>
		/// 計算用トークンが有効か判定します。
		/// </summary>
		/// <param name="token">トークン。</param>
		[Description("計算用トークンが有効か判定します。")]
		IsAliveResult IsAlive(string token);

		/// <summary>
		/// 計算用トークンを削除します。
		/// </summary>
		/// <param name="token">トークン。</param>
		[Description("計算用トークンを削除します。")]
		DeleteTokenResult DeleteToken(string token);

		/// <summary>
		/// 運賃表を登録します。
		/// </summary>
		/// <param name="token">トークン。</param>
		/// <param name="path">ファイルパス。</param>
		[Description("運賃表を登録します。")]
		AddFareResult AddFare(string token, string path);

		/// <summary>
		/// プロファイルを登録します。
		/// </summary>
		/// <param name="token">トークン。</param>
		/// <param name="path">ファイルパス。</param>
		[Description("プロファイルを登録します。")]
		AddProfileResult AddProfile(string token, string path);

		/// <summary>
		/// 距離呈を登録します。
		/// </summary>
		/// <param name="token">トークン。</param>
		/// <param name="path">ファイルパス。</param>
		[Description("距離呈を登録します。")]
		AddDistanceResult AddDistance(string token, string path);

		/// <summary>
		/// 積合せ運賃を計算します。
		/// </summary>
		/// <param name="token">トークン。</param>
		/// <param name="profileId">プロフィールID。</param>
		/// <param name="date">日付。</param>
		/// <param name="records">積合せレコードリスト。</param>
		[Description("積合せ運賃を計算します。")]
		CalcResult CalcTsumiawase(string token, string profileId, string date, TsumiawaseRecords records);

		/// <summary>
		/// 宅配運賃を計算します。
		/// </summary>
		/// <param name="token">トークン。</param>
		/// <param name="profileId">プロフィールID。</param>
		/// <param name="date">日付。</param>
		/// <param name="records">重量/ｻｲｽﾞリスト。</param>
		[Description("宅配運賃を計算します。")]
		CalcResult CalcParcel(string token, string profileId, string date, ParcelRecords records);

		/// <summary>
		/// 地域別運賃を計算します。
		/// </summary>
		/// <param name="token">トークン。</param>
		/// <param name="profileId">プロフィールID。</param>
		/// <param name="date">日付。</param>
		/// <param name="records">重量リスト。</param>
		[Description("地域別運賃を計算します。")]
		CalcResult CalcArea(string token, string profileId, string date, AreaRecords records);

		/// <summary>
		/// 特殊コード運賃を計算します。
		/// </summary>
		/// <param name="token">トークン。</param>
		/// <param name="profileId">プロフィールID。</param>
		/// <param name="date">日付。</param>
		/// <param name="records">重量リスト。</param>
		[Description("特殊コード運賃を計算します。")]
		CalcResult CalcCode(string token, string profileId, string date, CodeRecords records);
	}
}
