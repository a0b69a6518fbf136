using UnityEngine;
using System.Collections;

/// <summary>
/// 召喚メニューのための基本クラスです。
/// </summary>
public abstract class GachaMenuBase : MenuBase
{
	/// <summary>リソースの種類</summary>
	public abstract int ResourceType { get; }
	
	/// <summary>価格</summary>
	public abstract int Price { get; }
	
	/// <summary>
	/// 召喚リクエストを送信します。
	/// </summary>
	protected abstract IEnumerator SendRollGachaRequest();
	
	/// <summary>
	/// 召喚デモに移行した後、召喚リクエストを送信します。
	/// </summary>
	public IEnumerator RollGacha()
	{
		// ガチャ演出用データの準備が必要
		yield return StartCoroutine(GachaUtility.PrepareDemo());
		
		// ガチャリクエストを送る
		yield return StartCoroutine(SendRollGachaRequest());
	}
}
