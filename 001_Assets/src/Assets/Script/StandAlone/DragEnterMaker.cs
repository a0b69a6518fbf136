/*
 * Each frame, when a sprite is assigned, reapplies its current color to it through SetColor.
 */
using UnityEngine;
using SRPG;

/// <summary>
/// ドラゴンエンター演出を作り出す
/// </summary>
public class DragEnterMaker : MonoBehaviour
{
	/// <summary>sprite</summary>
	public SimpleSprite spriteObj;

	void Start()
	{
	}

	void Update()
	{
		if (spriteObj != null)
		{
			spriteObj.SetColor(spriteObj.Color);
		}
	}
}
