/*
 * Gives every dropped stage object its shared physics and pooling behaviour, while subclasses
 * supply the type and sound ids. A DropObjectPool passed to SetDropObjectPool takes each instance
 * back through ReleaseInstance, which first runs the overridable ResetParams. Each frame, Update
 * releases a simulated object that falls below local y -20, applies a pending one-shot fountain
 * impulse, and runs CheckStandUp while IsDisableStandUp is set.
 */
using UnityEngine;

/// <summary>
/// ドロップするオブジェクトの親クラス.
/// ドロップオブジェクトの種類が増えると、継承するクラスが増えたり、処理が増えたりする。
/// とりあえず、いろいろなオブジェクト（爆弾、チケットボックス等）のベースになるクラス。
/// </summary>
public abstract class AbstractDropObject : MonoBehaviour
{
    /// <summary>
    /// 出現可能な範囲.
    /// null は出現範囲制限がない.
    /// </summary>
    public DropArea DropArea;
    /// <summary>
    /// 横に進んでループするか.
    /// </summary>
    public bool SideLoop;
    /// <summary>
    /// カリング対象か.
    /// </summary>
    public bool CullingableObject;
    /// <summary>
    /// ポーズ前に IsSleeping だったか.
    /// this.rigidbody.IsSleeping() が false のタイミングで取得しないと
    /// IsSleeping() に関係なく、wakeup させてしまうため、ポーズ直前に取る。
    /// </summary>
    public bool IsSleepBeforePause;
    /// <summary>
    /// ポーズ前に IsKinematic だったか.
    /// </summary>
    public bool IsKinematicBeforePause;
    /// <summary>
    /// UFO に当たったかどうか.
    /// </summary>
    public bool CollidUFO;
    /// <summary>
    /// 噴水状態か.
    /// </summary>
    public bool Fountainous;
    /// <summary>
    /// 起き上がらせる処理を行うかどうか
    /// </summary>
    public bool IsDisableStandUp;

    /// <summary>
    /// While this is null, ReleaseInstance does nothing, so the object is neither reset nor
    /// recycled.
    /// </summary>
    protected DropObjectPool pool;

    /// <summary>
    /// Counts down to the next edge check; it starts at zero, so the first check runs at once.
    /// </summary>
    private float checkStandUpTimer;
    /// <summary>
    /// While positive, checks repeat every 0.1 seconds instead of every 0.5.
    /// </summary>
    private float checkStandUpCarefullTimer;

    /// <summary>
    /// Flipped after each nudge so the torque alternates direction.
    /// </summary>
    private bool BeatForward;

    //------------------------------------------------------------------

    /// <summary>
    /// このオブジェクトの種類を返す。
    /// オブジェクトの継承は言語の仕組み上、多重に出来ないので、switch で種類を判断してキャストするため。
    /// </summary>
    /// <returns></returns>
    public abstract DropObjectType GetDropObjectType();

    /// <summary>
    /// ドロップ時のSEを返す
    /// </summary>
    /// <returns></returns>
    public abstract int GetSEIdDrop();

    /// <summary>
    /// 回収時のSEを返す
    /// </summary>
    public abstract int GetSEIdCollect();

    //------------------------------------------------------------------

    /// <summary>Void Destroy</summary>
    private void OnDestroy()
    {
        this.pool = null;
        this.DropArea = null;
    }

    /// <summary>プール設定</summary>
    public void SetDropObjectPool(DropObjectPool pool)
    {
        this.pool = pool;
    }

    /// <summary>引数初期化.</summary>
    public virtual void ResetParams()
    {
        // Leaves the object inactive, non-kinematic and at rest (Vector2.zero converts to a zero
        // Vector3), so its next drop starts under gravity.
        this.gameObject.SetActive(false);
        SetKinematic(false);
        this.rigidbody.velocity = Vector2.zero;

        this.CullingableObject = false;
        this.IsSleepBeforePause = false;
        this.IsKinematicBeforePause = false;

        this.DropArea = null;
        this.SideLoop = false;
        this.CollidUFO = false;
        this.Fountainous = false;
    }

    /// <summary>終了処理.</summary>
    public void ReleaseInstance()
    {
        if (this.pool != null)
        {
            // Resetting before ReleaseObject hands the pool an inactive object; overrides such as
            // Bomb's also restore their own state here.
            this.ResetParams();
            this.pool.ReleaseObject(this);
        }
    }

    /// <summary>重力制御</summary>
    public void SetKinematic(bool on)
    {
        if (on)
        {
            this.rigidbody.isKinematic = true;
        }
        else
        {
            this.rigidbody.isKinematic = false;
            this.rigidbody.WakeUp();
        }
    }

    /// <summary>
    /// 画面外に出たら消滅する.
    /// </summary>
    void Update()
    {
        // A kinematic object below the threshold is left alone; after releasing, return skips the
        // rest of this frame's work.
        if (this.transform.localPosition.y < -20.0f && !this.rigidbody.isKinematic)
        {
            this.ReleaseInstance();
            return;
        }

        if (this.Fountainous && !this.rigidbody.isKinematic)
        {
            // VelocityChange adds velocity regardless of mass, e.g. a draw of (-5, 8) sends the
            // object left at 5 and up at 8; clearing the flag makes it fire once, and it stays
            // pending while the body is kinematic.
            this.rigidbody.AddForce(new Vector3(Random.Range(-12.0f, 12.0f), Random.Range(5.0f, 10.0f), 0.0f), ForceMode.VelocityChange);
            this.Fountainous = false;
        }

        if (this.IsDisableStandUp)
        {
            CheckStandUp();
        }
    }

    /// <summary>
    /// コインやダイヤを角に刺さらないように起き上がらせる.
    /// </summary>
    protected void CheckStandUp()
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        this.checkStandUpTimer -= Time.deltaTime;

        if (this.checkStandUpCarefullTimer > 0.0f)
        {
            this.checkStandUpCarefullTimer -= Time.deltaTime;
        }

        if (this.checkStandUpTimer > 0.0f)
        {
            return;
        }

        // The cast truncates before the modulo: 270.4 degrees gives 270 % 180 = 90 and counts as
        // on edge, while 89.9 gives 89 and does not.
        int xTileRot = (int)this.gameObject.transform.localEulerAngles.x % 180;
        int zTileRot = (int)this.gameObject.transform.localEulerAngles.z % 180;
        if (xTileRot == 90 || zTileRot == 90)
        {
            this.checkStandUpCarefullTimer = 2.0f;
            // Lifts and twists the object off its edge, then keeps checks frequent for the next 2
            // seconds while it settles.
            this.rigidbody.AddForce(0.0f, 100.0f, 0.0f);
            if (this.BeatForward)
            {
                this.rigidbody.AddTorque(10000.0f, 0.0f, 10000.0f);
            }
            else
            {
                this.rigidbody.AddTorque(-10000.0f, 0.0f, -10000.0f);
            }
            this.BeatForward = !this.BeatForward;
        }

        if (this.checkStandUpCarefullTimer > 0.0f)
        {
            this.checkStandUpTimer = 0.1f;
        }
        else
        {
            this.checkStandUpTimer = 0.5f;
        }
    }
}
