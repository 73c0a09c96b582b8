using System;
using System.Runtime.InteropServices;

namespace VelveVik
{
	/// <summary>
	/// 積合せ計算レコードのインターフェイス。
	/// </summary>
	[Guid("9829B6CF-86F6-4B5B-A9ED-FF132DB24B89")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITsumiawaseRecord
	{
		/// <summary>
		/// キー。
		/// </summary>
		string Key { get; set; }

		/// <summary>
		/// 重量。
		/// </summary>
		double Weight { get; set; }

		/// <summary>
		/// 距離。
		/// </summary>
		double Distance { get; set; }

		/// <summary>
		/// 開始住所コード。
		/// </summary>
		string StartAddressCode { get; set; }

		/// <summary>
		/// 終了住所コード。
		/// </summary>
		string EndAddressCode { get; set; }
	}

	/// <summary>
	/// 積合せ計算レコードのリストのインターフェイス。
	/// </summary>
	[Guid("CC24F02C-E5D1-47CF-9201-99555A311404")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITsumiawaseRecords
	{
		/// <summary>
		/// 要素数。
		/// </summary>
		int Count { get; }

		/// <summary>
		/// 積合せ計算レコードを追加します。
		/// </summary>
		/// <param name="key">キー。</param>
		/// <param name="weight">重量。</param>
		/// <param name="distance">距離。</param>
		/// <param name="startAddressCode">開始住所コード。</param>
		/// <param name="endAddressCode">終了住所コード。</param>
		void Add(string key, double weight, double distance, string startAddressCode, string endAddressCode);

		/// <summary>
		/// 積合せ計算レコードを取得します。
		/// </summary>
		/// <param name="index">0起算のインデックス。</param>
		/// <returns>積合せ計算レコード。</returns>
		TsumiawaseRecord Get(int index);
	}

	/// <summary>
	/// 宅配計算レコードのインターフェイス。
	/// </summary>
	[Guid("7A5AACC3-9920-483D-BC2F-4195148D4F5D")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IParcelRecord
	{
		/// <summary>
		/// 重量。
		/// </summary>
		double Weight { get; set; }

		/// <summary>
		/// サイズ。
		/// </summary>
		double Size { get; set; }

		/// <summary>
		/// 開始住所コード。
		/// </summary>
		string StartAddressCode { get; set; }

		/// <summary>
		/// 終了住所コード。
		/// </summary>
		string EndAddressCode { get; set; }
	}

	/// <summary>
	/// 宅配計算レコードのリストのインターフェイス。
	/// </summary>
	[Guid("E761C550-DDE7-4584-B874-A2C7B9839D49")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IParcelRecords
	{
		/// <summary>
		/// 要素数。
		/// </summary>
		int Count { get; }

		/// <summary>
		/// 宅配計算レコードを追加します。
		/// </summary>
		/// <param name="weight">重量。</param>
		/// <param name="size">サイズ。</param>
		/// <param name="startAddressCode">開始住所コード。</param>
		/// <param name="endAddressCode">終了住所コード。</param>
		void Add(double weight, double size, string startAddressCode, string endAddressCode);

		/// <summary>
		/// 宅配計算レコードを取得します。
		/// </summary>
		/// <param name="index">0起算のインデックス。</param>
		/// <returns>宅配計算レコード。</returns>
		ParcelRecord Get(int index);
	}

	/// <summary>
	/// 地域別計算レコードのインターフェイス。
	/// </summary>
	[Guid("DCF3CC67-BFCF-4786-8013-A44F503C13C2")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAreaRecord
	{
		/// <summary>
		/// キー。
		/// </summary>
		string Key { get; set; }

		/// <summary>
		/// 重量。
		/// </summary>
		double Weight { get; set; }

		/// <summary>
		/// 住所コード。
		/// </summary>
		string AddressCode { get; set; }
	}

	/// <summary>
	/// 地域別計算レコードのリストのインターフェイス。
	/// </summary>
	[Guid("14B63B42-26D6-4612-A560-78D996AD6041")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAreaRecords
	{
		/// <summary>
		/// 要素数。
		/// </summary>
		int Count { get; }

		/// <summary>
		/// 地域別計算レコードを追加します。
		/// </summary>
		/// <param name="key">キー。</param>
		/// <param name="weight">重量。</param>
		/// <param name="addressCode">住所コード。</param>
		void Add(string key, double weight, string addressCode);

		/// <summary>
		/// 地域別計算レコードを取得します。
		/// </summary>
		/// <param name="index">0起算のインデックス。</param>
		/// <returns>地域別計算レコード。</returns>
		AreaRecord Get(int index);
	}

	/// <summary>
	/// 特殊コード計算レコードのインターフェイス。
	/// </summary>
	[Guid("D34B2F92-E54D-4BC3-814B-10E013A97789")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ICodeRecord
	{
		/// <summary>
		/// キー。
		/// </summary>
		string Key { get; set; }

		/// <summary>
		/// 重量。
		/// </summary>
		double Weight { get; set; }

		/// <summary>
		/// 特殊コード。
		/// </summary>
		string Code { get; set; }
	}

	/// <summary>
	/// 特殊コード計算レコードのリストのインターフェイス。
	/// </summary>
	[Guid("6F6BD31A-8310-4BE4-987B-12E2234A89ED" )]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ICodeRecords
	{
		/// <summary>
		/// 要素数。
		/// </summary>
		int Count { get; }

		/// <summary>
		/// 特殊コード計算レコードを追加します。
		/// </summary>
		/// <param name="key">キー。</param>
		/// <param name="weight">重量。</param>
		/// <param name="addressCode">地域別コート。</param>
		void Add(string key, double weight, string addressCode);

		/// <summary>
		/// 特殊コード計算レコードを取得します。
		/// </summary>
		/// <param name="index">0起算のインデックス。</param>
		/// <returns>特殊コード計算レコード。</returns>
		CodeRecord Get(int index);
	}
}
