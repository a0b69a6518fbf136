/*
 * Shows an attack made by the player's monster as a pooled effect. Initialize binds the bullet to
 * the firing monster panel and a resource pool. StartEffect, or StartEffectAndAnimation with a
 * chosen animation, borrows a monster icon from the pool and parents it under monsterIconWrap. It
 * then plays the animation and adds one to the panel's bullet stack. OnEndBullet subtracts that
 * one and calls ReleaseInstance. ResetParams stops the animations, hides the object, returns the
 * icon and clears the panel, info and icon references.
 */
using UnityEngine;

/// <summary>
/// 敵の攻撃バレット
/// </summary>
public class MonsterBullet : AbstractEffectObject
{
	//アニメーション用
	public MonsterIcon icon;

	//アニメーションコンポーネント
	//アイコンウインドウに向けて移動するアニメ
	public AnimationObject animIconMove;
	//Global(グローバルシンクロ・タイマーシンクロ)がリセットされコマンドが変更するアニメ
	public AnimationObject animIconState;
	//アイコンウインドウに重ねるRoot
	public GameObject monsterIconWrap;

	public GameObject locusEffectWrap;

	MonsterInfo monsterInfo;//このバレット情報を保持しているモンスター情報
	MonsterPanel2D parentPanel;//発行したモンスターパネル

	ResourcePool rscPool;


    public override EffectObjectType GetEffectObjectType()
    {
        return EffectObjectType.MonsterBullet;
    }

    public override void SetEffectObjectType(EffectObjectType type) { }
    
    public override void StartEffect()
    {
        this.StartEffectAndAnimation(AnimationObject.MonsterAttackUp);
    }

    /// <summary>
    /// Lets the caller pick the move animation; plain StartEffect uses MonsterAttackUp.
    /// </summary>
    public void StartEffectAndAnimation(string animationFile)
    {
        if (monsterInfo != null)
        {
            this.icon = this.rscPool.PopMonsterIcon(monsterInfo);
            UnityUtil.addChildGameObject(this.monsterIconWrap.gameObject, this.icon.gameObject);
        }

        this.gameObject.SetActive(true);
        this.animIconMove.StartAnimation(animationFile);

		// A missing or destroyed panel is skipped by Unity's bool check, so no stack count is
		// changed.
		if (parentPanel) {
			parentPanel.StackBullet(1);
		}
    }
    
    public override void ResetParams()
    {
        this.animIconMove.StopAnimation();
        this.animIconState.StopAnimation();
        this.gameObject.SetActive(false);

        // The icon goes back to the pool only when the pool, icon and owner info are all present.
        if (this.rscPool != null && this.icon != null && this.monsterInfo != null)
        {
            this.rscPool.ReleaseMonsterIcon(monsterInfo, icon);
        }

        this.parentPanel = null;
        this.monsterInfo = null;
        // Clearing the icon means a later reset does not return it a second time, and ChangeScale
        // does nothing until the next StartEffect.
        this.icon = null;
    }

    public void SetPause(bool pause)
    {
        this.animIconMove.SetPause(pause);
        this.animIconState.SetPause(pause);
    }

    public void Initialize(MonsterPanel2D panel, ResourcePool rscPool)
    {
        this.parentPanel = panel;
        this.monsterInfo = panel.GetMonsterInfo();
        this.rscPool = rscPool;
    }

	//エフェクトの大きさを変更する(標準サイズ(Normal)か大き目(Big)か小さ目(Small))
    public void ChangeScale(EffectScale scale)
    {
        // Scales only the borrowed icon; Small gives (0.75, 0.75, 1).
        switch (scale)
        {
            case EffectScale.Normal:
                if (this.icon != null)
                {
                    this.icon.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                break;

            case EffectScale.Big:
                if (this.icon != null)
                {
                    this.icon.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
                }
                break;

            case EffectScale.Small:
                if (this.icon != null)
                {
                    this.icon.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
                }
                break;

            default: break;
        }
    }

    void Start()
    {
        
    }

    void Update()
    { }

    /// <summary>
    /// Balances the StackBullet(1) from StartEffectAndAnimation before handing the object back to
    /// its pool.
    /// </summary>
    public void OnEndBullet()
    {
		if (parentPanel) {
			parentPanel.StackBullet(-1);
		}
		
        ReleaseInstance();
    }
}
