/*
 * Holds the 3D coin-pusher stage parts and switches the board between an ice mode and a chosen
 * default surface. The physic material and pusher texture change together. slipperMode tracks ice,
 * so repeat calls do nothing, and materialFloorDefault remembers which default to restore when ice
 * ends.
 */
using System;

using UnityEngine;


public class MissionStage3D : MonoBehaviour {

	public Dozer Dozer;
	public Collider dozerColliderTop;	//pusher物理マテリアル変更用
	public Collider dozerColliderFront;
	

	//横ガード
	public SideGuard SideGuardLeft;
	public SideGuard SideGuardRight;


	//ボード物理マテリアル変更用
	public Collider boardCollider;
	public Collider boardColliderFront;

	//固有物理マテリアル
	public PhysicMaterial materialCoin;
	public PhysicMaterial materialFloor;
	public PhysicMaterial materialFloor1;
	public PhysicMaterial materialFloor2;
	public PhysicMaterial materialShpere;
	public PhysicMaterial materialIce;
	public PhysicMaterial materialFloorBack;
	/// <summary>
	/// Captured from materialFloor in Awake and replaced by ChangeDefaultBoardmaterial. Leaving ice
	/// mode restores this material.
	/// </summary>
	PhysicMaterial materialFloorDefault;

	//モンスタードロップオブジェクトプール
	public DropObjectPool DropObjectPool;

	//攻撃領域
	public AttackArea[] AttackAreas;	//攻撃対象メツ数分割

	//pusherテクスチャの最初の状態
	public Texture2D texturePusherDefault;
	public Texture2D texturePusherIce;

	public GameObject[] pusherParts;


	//エフェクトオブジェクトプール
	public EffectObjectPool3D EffectObjectPool;

	//サイドジャックポット
	public JackPotController SideJackPot;

	//ＵＦＯ
	public UFOController UFO;

	//ステージサポートコントローラ
	public StageController StageController;

	bool slipperMode;


	public CoinSetupper CoinSetupper = new CoinSetupper();


	void Awake()
	{
		materialFloorDefault = materialFloor;
	}

	void OnDestroy() 
	{
	}

	// Use this for initialization
	void Start () 
	{
		// The drop object pool is initialised before first use.
		DropObjectPool.Init();
	}

	public void ChangeBoardMaterial(bool ice)
	{
		if (ice)
		{
			// The swap happens only on the transition into ice; a second call with true changes
			// nothing.
			if (!slipperMode)
			{
				_changeBoard(materialIce, texturePusherIce);
			}
			slipperMode = true;
		}
		else
		{
			if (slipperMode)
			{
				_changeBoard(materialFloorDefault, texturePusherDefault);
			}

			slipperMode = false;
		}
	}

	/// <summary>
	/// Index 1 or 2 picks the alternate floor materials, and any other value picks the base one.
	/// </summary>
	public void ChangeDefaultBoardmaterial(int index)
	{
		switch (index)
		{
		case 1:
			materialFloorDefault = materialFloor1;
			break;
		case 2:
			materialFloorDefault = materialFloor2;
			break;
		default:
			materialFloorDefault = materialFloor;
			break;
		}

		// While the board is icy, the new default is only stored; it is applied when ice mode
		// ends.
		if (!slipperMode)
		{
			_changeBoard(materialFloorDefault, texturePusherDefault);
		}
	}

	private void _changeBoard(PhysicMaterial mat, Texture2D tex)
	{
		// Only the pusher top and the board front collider take the material; the other colliders
		// keep theirs.
		dozerColliderTop.material = mat;
		boardColliderFront.material = mat;

		for(int i = 0; i < pusherParts.Length; ++i)
		{
			GameObject part = pusherParts[i];
			part.renderer.material.mainTexture = tex;
		}
	}

	/// <summary>
	/// Returns the first pusher part whose GameObject name is exactly "Angle", or null if none has
	/// that name.
	/// </summary>
	public GameObject GetAngle()
	{
		for(int i = 0; i < pusherParts.Length; ++i)
		{
			if (pusherParts[i].name.Equals("Angle"))
			{
				return pusherParts[i];
			}
		}

		return null;
	}

}
