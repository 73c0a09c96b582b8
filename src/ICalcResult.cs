using System;
using System.Runtime.InteropServices;

namespace VelveVik
{
	/// <summary>
	/// 計算結果のインターフェイス。
	/// </summary>
	[Guid("387E1DB8-5609-46E1-B277-43DE4756BFCF")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ICalcResult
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
		/// 距離リスト。
		/// </summary>
		ResultList Distances { get; set; }

		/// <summary>
		/// 運賃リスト。
		/// </summary>
		ResultList Fares { get; set; }
	}
}
