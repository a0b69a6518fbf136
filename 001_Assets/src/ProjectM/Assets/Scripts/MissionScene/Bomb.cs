/*
 * Defines a bomb drop object whose type sets its scale relative to the scale captured in Awake:
 * Normal restores that scale, HalfDeath enlarges it by ScaleBig, and each ResetParams returns the
 * bomb to Normal.
 */
using UnityEngine;

public class Bomb : AbstractDropObject
{
    /// <summary>
    /// 爆弾の種類
    /// </summary>
    public enum BombTypeEnum
    {
        /// <summary>
        /// 通常
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 半分死
        /// </summary>
        HalfDeath = 1,
    }

    public const float ScaleNormal = 1.0f;
    public const float ScaleBig = 1.5f;
    public const float ScaleSmall = 0.5f;
    public const float ScaleGiga = 3.0f;

    public BombTypeEnum BombType;

    /// <summary>
    /// ダメージ
    /// </summary>
    public int Damage;

    /// <summary>
    /// Captured once in Awake so type changes scale from the prefab's scale rather than
    /// compounding: HalfDeath on an original of (2, 2, 2) gives (3, 3, 3) each time it is applied.
    /// </summary>
    public Vector3 OriginalScale;

    private void Awake()
    {
        this.OriginalScale = this.transform.localScale;
    }

    public override DropObjectType GetDropObjectType()
    {
        return DropObjectType.Bomb;
    }

    public override void ResetParams()
    {
        base.ResetParams();
        // Extends the base reset so a pooled bomb comes back at its original scale.
        this.SetBombType(BombTypeEnum.Normal);
    }

    /// <summary>
    /// 爆弾の種類を変更する
    /// </summary>
    /// <param name="t"></param>
    public void SetBombType(BombTypeEnum t)
    {
        this.BombType = t;
        switch (t)
        {
            case BombTypeEnum.Normal:
                this.transform.localScale = this.OriginalScale;
                break;

            case BombTypeEnum.HalfDeath:
                this.transform.localScale = new Vector3(OriginalScale.x * ScaleBig, OriginalScale.y * ScaleBig, OriginalScale.z * ScaleBig);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// ドロップSEID
    /// </summary>
    /// <returns>SEID</returns>
    public override int GetSEIdDrop()
    {
        return 2;
    }

    /// <summary>
    /// 取得SEID
    /// </summary>
    /// <returns>SEID</returns>
    public override int GetSEIdCollect()
    {
        return 26;
    }
}
