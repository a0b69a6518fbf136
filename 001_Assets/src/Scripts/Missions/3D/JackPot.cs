/// <summary>
/// Slides a coin-catching sensor in and out along its local x axis, and pays out bonus drops once
/// enough coins land in it. Awake takes the placed position as StartPos, sets LR to +1 or -1 from
/// the sign of its x, and parks the object HidePos further outward in HideWait. StartJackPot starts
/// movement only from that state, but every call replaces the bonus type, the coins needed and the
/// bonus count. Update then loops MoveNear, WaitNear, MoveFar, WaitFar, moving |x| by MoveSpeed per
/// second through rigidbody.MovePosition and clamping at each end. For example, with StartPos.x =
/// -3 the sensor starts at -9, reaches -3 after 3 s, waits just over 6 s, returns to -9, and heads
/// back in almost at once. IsTargetType accepts only the six coin types. Each caught coin is
/// released and plays the effect animation; once CoinGetNumber reaches DropCoinNumber, BounusNumber
/// objects of BounusType drop at the jewel drop position and the count restarts at zero.
/// </summary>
public class JackPot : DropArea
{
	/// <summary>
	/// 出現待ち時間(囲い側)
	/// </summary>
	public const float TimeWaitNear = 6.0f;

	/// <summary>
	/// 出現待ち時間(開いてる側)
	/// </summary>
	public const float TimeWaitFar = 0.0f;

	/// <summary>
	/// 開閉センサー移動速度
	/// </summary>
	public const float MoveSpeed = 2.0f;

	/// <summary>
	/// デモ時に隠れる位置
	/// </summary>
	public const float HidePos = 6.0f;

	/// <summary>
	/// 発生する場所のエフェクト
	/// </summary>
	public AnimationObject StateAnimation;

	public float LR;

	public UnityEngine.Vector3 StartPos;

	public State state;

	public int CoinGetNumber;

	private float timer;
	private UnityEngine.Vector3 Pos = new UnityEngine.Vector3();
	private DropObjectType BounusType = DropObjectType.SkillBox;
	private int BounusNumber;
	private int DropCoinNumber;

	public enum State
	{
		HideWait,
		HideMove,
		MoveNear,
		WaitNear,
		MoveFar,
		WaitFar,
	}

	// Use this for initialization
	private void Awake()
	{
		StartPos = this.gameObject.transform.localPosition;

		if (StartPos.x > 0.0f)
			LR = 1.0f;
		else
			LR = -1.0f;

		this.Pos = StartPos;
		this.Pos.x = StartPos.x + HidePos * LR;
		this.gameObject.transform.localPosition = Pos;
		state = State.HideWait;
	}

	// Use this for initialization
	private void Start()
	{
	}

	private void Update()
	{
		switch (state) {
		case State.HideWait:
			break;

		case State.MoveNear:
			float p = UnityEngine.Mathf.Abs(this.Pos.x);
			float s = UnityEngine.Mathf.Abs(this.StartPos.x);

			if (p > s) {
				p -= MoveSpeed * UnityEngine.Time.deltaTime;

				if (p <= s)
					p = s;

				this.Pos.x = p * LR;

				this.rigidbody.MovePosition(Pos);
			} else {
				this.state = State.WaitNear;
				this.timer = 0.0f;
			}
			break;

		case State.WaitNear:
			this.timer += UnityEngine.Time.deltaTime;

			if (this.timer > JackPot.TimeWaitNear) {
				this.state = State.MoveFar;
			}
			break;

		case State.MoveFar:
			float p2 = UnityEngine.Mathf.Abs(this.Pos.x);
			float s2 = UnityEngine.Mathf.Abs(this.StartPos.x) + JackPot.HidePos;

			if (p2 < s2) {
				p2 += MoveSpeed * UnityEngine.Time.deltaTime;

				if (p2 >= s2)
					p2 = s2;

				this.Pos.x = p2 * LR;

				this.rigidbody.MovePosition(Pos);
			} else {
				this.state = State.WaitFar;
				this.timer = 0.0f;
			}
			break;

		case State.WaitFar:
			this.timer += UnityEngine.Time.deltaTime;

			if (this.timer > JackPot.TimeWaitFar) {
				this.state = State.MoveNear;
			}
			break;
		}
	}

	public void StartJackPot(DropObjectType bounusType, int dropCoinNum, int bounusNum)
	{
		if (state == State.HideWait) {
			this.state = State.MoveNear;
		}

		this.BounusType = bounusType;
		this.BounusNumber = bounusNum;
		this.DropCoinNumber = dropCoinNum;
	}

	public void EndJackPot()
	{
	}

	protected override bool IsTargetType(DropObjectType drop)
	{
		switch (drop) {
		case DropObjectType.CoinGold:
		case DropObjectType.CoinSilver:
		case DropObjectType.CoinSilverBig:
		case DropObjectType.CoinSilverSmall:
		case DropObjectType.CoinSilverGiga:
		case DropObjectType.CoinGreen:
			return true;
		}
		return false;
	}

	protected override void DispatchEvent(AbstractDropObject drop)
	{
		drop.ReleaseInstance();
		StateAnimation.StartAnimation(AnimationObject.SimpleBig);
		CoinGetNumber++;
		if (CoinGetNumber >= DropCoinNumber) {
			for (int number = 0; number < BounusNumber; number++) {
				MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject(BounusType, MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropJewelPosition(), true, "JackPot");
			}
			CoinGetNumber = 0;
		}
	}
}
