/*
 * Implements one coin drop object that is re-skinned per DropObjectType instead of using one class
 * per coin. ChangeCoinType applies, in turn, the scale, the material and the culling flag for the
 * type, then records the type so GetDropObjectType reports it. The cached size and color fields
 * let repeated calls skip reassigning an unchanged scale or material, and ResetParams clears only
 * the damage info, so a pooled coin keeps its last look until the next ChangeCoinType. The static
 * IsCoin tells whether a drop type is one of the coin types.
 */
using UnityEngine;

/// <summary>
/// マルチコイン
/// </summary>
public class CoinMulti : AbstractDropObject
{
    public enum CoinColor
    {
        Silver = 0,
        Green = 1,
        Gold = 2,
        Purple = 3,
        Red = 4,    // PvP で敵が落とすコイン
    }

    public enum CoinSize
    {
        Normal = 0,
        Big = 1,
        Small = 2,
        Giga = 3
    }

    public class CoinDamageInfo
    {
        /// <summary>
        /// ダメージ
        /// </summary>
        public int Damage;
        /// <summary>
        /// 属性
        /// </summary>
        public int Attribute;
    }

    public const float ScaleDefaultX = 1.0f;
    public const float ScaleDefaultY = 1.6f;
    public const float ScaleDefaultZ = 1.0f;
    public const float ScaleBig = 2.0f;
    public const float ScaleSmall = 0.6f;
    public const float ScaleGiga = 3.0f;

    public Material MaterialCoinSilver;
    public Material MaterialCoinGold;
    public Material MaterialCoinGreen;
    public Material MaterialCoinPurple;
    public Material MaterialCoinPvp;

    public CoinDamageInfo DamageInfo;

    /// <summary>
    /// These record what was last applied so ChangeSize and ChangeColor can skip work; they start
    /// as Normal and Silver, so a first call with those values leaves the object's existing scale
    /// and material in place.
    /// </summary>
    private CoinSize size = CoinSize.Normal;
    private CoinColor color = CoinColor.Silver;
    /// <summary>
    /// A reused vector for scale assignments; localScale receives a copy because Vector3 is a
    /// struct.
    /// </summary>
    private Vector3 vSize = new Vector3(ScaleDefaultX, ScaleDefaultY, ScaleDefaultZ);

    /// <summary>
    /// Starts as CoinSilver, so GetDropObjectType reports that until ChangeCoinType is called.
    /// </summary>
    private DropObjectType dropObjectType = DropObjectType.CoinSilver;

    public CoinMulti()
    {
        // Enables the edge check in the base Update from construction onward.
        this.IsDisableStandUp = true;
    }

    /// <summary>
    /// 引数の初期化
    /// </summary>
    public override void ResetParams()
    {
        base.ResetParams();
        this.DamageInfo = null;
    }

    /// <summary>
    /// DropObjectType から引数別処理
    /// </summary>
    /// <param name="type"></param>
    public void ChangeCoinType(DropObjectType type)
    {
        // Each step switches on the same type independently, so one type sets size, colour and
        // culling together, e.g. CoinSilverBig gives the big scale, the silver material and no
        // culling.
        this.ChangeSize(type);
        this.ChangeColor(type);
        this.ChangeParam(type);
        this.dropObjectType = type;
    }

    /// <summary>
    /// 大きさ引数の変更.
    /// </summary>
    /// <remarks>
    /// DropObjectType.XXXXX から所得した値を元に変更.
    /// </remarks>
    private void ChangeSize(DropObjectType type)
    {
        switch (type)
        {
            case DropObjectType.CoinSilverBig:
                if (this.size != CoinSize.Big)
                {
                    // Big scales each axis by 2, with y starting from the default 1.6, giving (2,
                    // 3.2, 2).
                    this.vSize.Set(ScaleBig, ScaleDefaultY * ScaleBig, ScaleBig);
                    this.transform.localScale = this.vSize;
                    this.size = CoinSize.Big;
                }
                break;

            case DropObjectType.CoinSilverGiga:
                if (this.size != CoinSize.Giga)
                {
                    // Giga uses the fixed values (3, 2.4, 3) rather than multiplying 1.6 by 3.
                    this.vSize.Set(ScaleGiga, 2.4f, ScaleGiga);
                    this.transform.localScale = this.vSize;
                    this.size = CoinSize.Giga;
                }
                break;

            case DropObjectType.CoinSilverSmall:
                if (this.size != CoinSize.Small)
                {
                    this.vSize.Set(ScaleSmall, 1.12f, ScaleSmall);
                    this.transform.localScale = this.vSize;
                    this.size = CoinSize.Small;
                }
                break;

            default:
                // Every type without a size variant, including gold, green, purple and PvP coins,
                // lands here and gets the default (1, 1.6, 1).
                if (this.size != CoinSize.Normal)
                {
                    this.vSize.Set(ScaleDefaultX, ScaleDefaultY, ScaleDefaultZ);
                    this.transform.localScale = this.vSize;
                    this.size = CoinSize.Normal;
                }
                break;
        }
    }

    /// <summary>
    /// 色引数の変更
    /// </summary>
    private void ChangeColor(DropObjectType type)
    {
        // Types not listed, such as a non-coin type, leave the material and the cached colour
        // unchanged.
        switch (type)
        {
            case DropObjectType.CoinSilver:
            case DropObjectType.CoinSilverBig:
            case DropObjectType.CoinSilverSmall:
            case DropObjectType.CoinSilverGiga:
                if (this.color != CoinColor.Silver)
                {
                    this.gameObject.renderer.material = this.MaterialCoinSilver;
                    this.color = CoinColor.Silver;
                }
                break;

            case DropObjectType.CoinGold:
                if (this.color != CoinColor.Gold)
                {
                    this.gameObject.renderer.material = this.MaterialCoinGold;
                    this.color = CoinColor.Gold;
                }
                break;

            case DropObjectType.CoinGreen:
                if (this.color != CoinColor.Green)
                {
                    this.gameObject.renderer.material = this.MaterialCoinGreen;
                    this.color = CoinColor.Green;
                }
                break;

            case DropObjectType.CoinPurple:
                if (this.color != CoinColor.Purple)
                {
                    this.gameObject.renderer.material = this.MaterialCoinPurple;
                    this.color = CoinColor.Purple;
                }
                break;

            case DropObjectType.CoinPvp:
                if (this.color != CoinColor.Red)
                {
                    this.gameObject.renderer.material = this.MaterialCoinPvp;
                    this.color = CoinColor.Red;
                }
                break;
        }
    }

    /// <summary>
    /// 引数変更
    /// </summary>
    private void ChangeParam(DropObjectType type)
    {
        switch (type)
        {
            // Only the plain CoinSilver is marked cullable; every other type, including the other
            // silver sizes, is not.
            case DropObjectType.CoinSilver:
                this.CullingableObject = true;
                break;
            default:
                this.CullingableObject = false;
                break;
        }
    }

    /// <summary>
    /// ドロップオブジェクトタイプ取得
    /// </summary>
    public override DropObjectType GetDropObjectType()
    {
        return this.dropObjectType;
    }

    /// <summary>
    /// ドロップSE
    /// </summary>
    public override int GetSEIdDrop()
    {
        return 2;
    }

    /// <summary>
    /// 取得SE
    /// </summary>
    public override int GetSEIdCollect()
    {
        return 3;
    }

    /// <summary>
    /// Returns true for exactly the eight coin types that ChangeColor gives a material to.
    /// </summary>
    public static bool IsCoin(DropObjectType drop)
    {
        switch (drop)
        {
            case DropObjectType.CoinGold:
            case DropObjectType.CoinSilver:
            case DropObjectType.CoinSilverBig:
            case DropObjectType.CoinSilverSmall:
            case DropObjectType.CoinSilverGiga:
            case DropObjectType.CoinGreen:
            case DropObjectType.CoinPurple:
            case DropObjectType.CoinPvp:
                return true;
            default:
                return false;
        }
    }
}
