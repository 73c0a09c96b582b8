using System;
using System.Runtime.InteropServices;

namespace VelveVik
{
	/// <summary>
	/// ユーザ情報取得結果のインターフェイス。
	/// </summary>
	[Guid("F5D3702D-DA1B-4D3B-8715-028CCBD267F1")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IGetUserInformationResult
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
		/// 名前。
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// 有効期限。
		/// </summary>
		string ExpiryDate { get; set; }

		/// <summary>
		/// 最大トークン数。
		/// </summary>
		int MaxToken { get; set; }

		/// <summary>
		/// 最大計算回数。
		/// </summary>
		int MaxCalcCount { get; set; }

		/// <summary>
		/// 計算回数。
		/// </summary>
		int CalcCount { get; set; }

		/// <summary>
		/// 最大計算レコード数。
		/// </summary>
		int MaxCalcRecord { get; set; }

		/// <summary>
		/// 最大運賃表最大サイズ。
		/// </summary>
		int MaxTariff { get; set; }

		/// <summary>
		/// 最大距離呈最大サイズ。
		/// </summary>
		int MaxDistance { get; set; }

		/// <summary>
		/// 最大プロファイル最大サイズ。
		/// </summary>
		int MaxProfile { get; set; }
	}

	/// <summary>
	/// 簡易計算結果のインターフェイス。
	/// </summary>
	[Guid("3EB708B2-AC2E-43F3-87C0-D0DCFE5179C6")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ISimpleCalcResult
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
		/// 運賃リスト。
		/// </summary>
		ResultList Fares { get; set; }
	}
}
