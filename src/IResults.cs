using System;
using System.Runtime.InteropServices;

namespace VelveVik
{
	/// <summary>
	/// 計算トークン取得結果のインターフェイス。
	/// </summary>
	[Guid("23545828-364E-4F86-9E95-10114EAF9ECF")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IGetTokenResult
	{
		/// <summary>
		/// 結果コード。
		/// </summary>
		int Code { get; set; }

		/// <summary>
		/// 結果メッセージ。
		/// </summary>
		string Message { get; set; }

		/// <summary>
		/// 計算トークン。
		/// </summary>
		string Token { get; set; }
	}

	/// <summary>
	/// 計算トークン検証結果のインターフェイス。
	/// </summary>
	[Guid("3499DA2C-297C-46BA-937C-3B95F23A0916")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IIsAliveResult
	{
		/// <summary>
		/// 結果コード。
		/// </summary>
		int Code { get; set; }

		/// <summary>
		/// 結果メッセージ。
		/// </summary>
		string Message { get; set; }

		/// <summary>
		/// 有効であるか。
		/// </summary>
		bool IsAlive { get; set; }
	}

	/// <summary>
	/// 計算トークン削除結果のインターフェイス。
	/// </summary>
	[Guid("90EEEC26-5645-46DF-BA64-54A37179D92D")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IDeleteTokenResult
	{
		/// <summary>
		/// 結果コード。
		/// </summary>
		int Code { get; set; }

		/// <summary>
		/// 結果メッセージ。
		/// </summary>
		string Message { get; set; }
	}

	/// <summary>
	/// 運賃表登録結果のインターフェイス。
	/// </summary>
	[Guid("6724864A-1AF5-4BA4-988C-C68072FA1752")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAddFareResult
	{
		/// <summary>
		/// 結果コード。
		/// </summary>
		int Code { get; set; }

		/// <summary>
		/// 結果メッセージ。
		/// </summary>
		string Message { get; set; }
	}

	/// <summary>
	/// プロファイル登録結果のインターフェイス。
	/// </summary>
	[Guid("8B3E43DC-4E6C-4B83-87D9-A7A5E137ECDE")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAddProfileResult
	{
		/// <summary>
		/// 結果コード。
		/// </summary>
		int Code { get; set; }

		/// <summary>
		/// 結果メッセージ。
		/// </summary>
		string Message { get; set; }
	}

	/// <summary>
	/// 距離呈登録結果のインターフェイス。
	/// </summary>
	[Guid("CD4FE558-2B35-481A-A57F-A66EA21F6197")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAddDistanceResult
	{
		/// <summary>
		/// 結果コード。
		/// </summary>
		int Code { get; set; }

		/// <summary>
		/// 結果メッセージ。
		/// </summary>
		string Message { get; set; }
	}

	/// <summary>
	/// 結果値リストのインターフェイス。
	/// </summary>
	[Guid("66C6FEA5-E44F-411B-A9E7-68E9B15BD6EC")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IResultList
	{
		/// <summary>
		/// 要素数。
		/// </summary>
		int Count { get; }

		/// <summary>
		/// 値を追加します。
		/// </summary>
		/// <param name="value">値。</param>
		void Add(double value);

		/// <summary>
		/// 値を取得します。
		/// </summary>
		/// <param name="index">0起算のインデックス。</param>
		/// <returns>値。</returns>
		double Get(int index);
	}
}
