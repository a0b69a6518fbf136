/*
 * Shows one enemy attack as a pooled effect. Initialize binds the bullet to the firing enemy panel
 * and a resource pool and must come before StartEffect; otherwise no icon is made and the panel's
 * bullet count is not changed. StartEffect borrows an enemy icon from the pool and parents it
 * under monsterIconWrap. It then plays the move animation chosen by AnimationType and adds one to
 * the panel's bullet stack. OnEndBullet subtracts that one and calls ReleaseInstance. ResetParams
 * stops both animations, hides the object and returns the icon to the pool.
 */
using UnityEngine;

/// <summary>
/// 敵の攻撃アニメーションクラス
/// </summary>
public class EnemyBullet : AbstractEffectObject
{
    // monsterIconWrapの子である前提
    // iconは生成時にアクセスするためPublicに
	public EnemyIcon icon;

    public enum BulletAnimationType
    {
        Normal,
        BarrierBump,
        Confusion,
    }

	// アニメーションコンポーネント
	// 敵に向かって移動するアニメ
	public AnimationObject animIconMove;
	// Global(グローバルシンクロ・タイマーシンクロ)のアイコンウインドウに向けて吸い込まれるように向かうアニメ
	public AnimationObject animIconState;
	// アイコンウインドウに重ねるRoot
	public GameObject monsterIconWrap;
    public GameObject barrierEffectWrap;

    public BulletAnimationType AnimationType;

	private EnemyMonsterInfo monsterInfo;//このバレット情報を保持しているモンスター情報
	private EnemyPanel2D parentPanel;//発行したモンスターパネル
	private GameObject iconPrefab;

	private ResourcePool rscPool;


    public override EffectObjectType GetEffectObjectType()
    {
        return EffectObjectType.EnemyBullet;
    }

    public override void SetEffectObjectType(EffectObjectType type) { }
    
    public override void StartEffect()
    {
        if (monsterInfo != null)
        {
            // The icon comes from the shared pool and is handed back in ResetParams; its image is
            // moved onto the layer named "GUI".
            icon = rscPool.PopEnemyIcon(monsterInfo);

            if (icon.image != null)
            {
                icon.image.gameObject.layer = LayerMask.NameToLayer("GUI");
            }
            		
			UnityUtil.addChildGameObject(monsterIconWrap.gameObject, icon.gameObject);
        }
        
        this.gameObject.SetActive(true);

        // Normal and any other value both play EnemyAttackDown.
        switch (AnimationType)
        {
            case BulletAnimationType.BarrierBump:
                this.animIconMove.StartAnimation(AnimationObject.EnemyBarrierBump);
                break;

            case BulletAnimationType.Confusion:
                this.animIconMove.StartAnimation(AnimationObject.EnemyConfusion);
                break;

            case BulletAnimationType.Normal:
            default:
                this.animIconMove.StartAnimation(AnimationObject.EnemyAttackDown);
                break;
        	
        }
        
		// Unity's bool check on the panel is false when it is null or destroyed, so a bullet with
		// no parent panel skips the stack count.
		if (parentPanel) {
			parentPanel.StackBullet(1);
		}
    }
    
    public override void ResetParams()
    {
        this.animIconMove.StopAnimation();
        this.animIconState.StopAnimation();
        this.gameObject.SetActive(false);

        // The icon goes back to the pool only when the pool, icon and owner info are all set.
        if (this.rscPool != null && this.icon != null && this.monsterInfo != null)
        {
            this.rscPool.ReleaseEnemyIcon(monsterInfo, icon);
        }

        // After this, a StartEffect without a new Initialize creates no icon and does not touch
        // any panel's stack.
        this.parentPanel = null;
        this.monsterInfo = null;
    }

    public void SetPause(bool pause)
    {
        this.animIconMove.SetPause(pause);
        this.animIconState.SetPause(pause);
    }

    public void Initialize(EnemyPanel2D panel, ResourcePool rscPool)
    {
        this.parentPanel = panel;
        this.monsterInfo = panel.GetMonsterInfo();
        this.rscPool = rscPool;
    }

	// エフェクトの大きさを変更する(標準サイズ(Normal)か大き目(Big)か小さ目(Small))
    public void ChangeScale(EffectScale scale)
    {
        // Only the icon is scaled, so this does nothing before StartEffect has borrowed one; z
        // stays 1, for example Big gives (1.5, 1.5, 1).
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

    void Update()
    { 
        // When the owning enemy's HP reaches 0 or below, the bullet is only hidden; releasing it
        // and lowering the stack count stay with OnEndBullet.
        if (this.monsterInfo != null && this.monsterInfo.GetHP() <= 0)
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Undoes the StackBullet(1) made in StartEffect before handing the object back to its pool.
    /// </summary>
    public void OnEndBullet()
    {
		if (parentPanel) {
			parentPanel.StackBullet(-1);
		}
		
        ReleaseInstance();
    }

	public GameObject GetBarrierEffectWrap()
	{
		return barrierEffectWrap;
	}
}
