/*
 * Moves a rigidbody back and forth along z in FixedUpdate, following a sine wave whose near and
 * far values and period come from a DozerParam. A parameter change goes through the ChangeParam
 * state, which slides the body at changeSpeed to the new far offset before motion resumes. Once
 * SetLastAllRangePush has run, every later parameter setter does nothing. Move counts pushes from
 * direction reversals, and SetOneShotAllRange uses that count to switch back to NormalParam after
 * n pushes. Play starts or stops the motion.
 */
using UnityEngine;

public class Dozer : MonoBehaviour {

	private DozerParam 	currentParam = Dozer.NormalParam;
	private DozerParam	nextParam    = Dozer.NormalParam;

	public enum State {
		Initialize,
		Standby,
		Move,
		ChangeParam
	}
	//ブルドーザのモーション
	public static DozerParam NormalParam = new DozerParam(-1.5f,  0.5f,4.0f);		
	public static DozerParam AllRangeParam = new DozerParam(-2.8f,  2.7f,4.0f);
	
	public bool MoveFront;
	
	public float MoveTime;
	
	public bool ForceStop;
	
	private State	state;
	private Vector3 startPos;
	private float	offset;
	private float	theta;
	private bool	lastAllRangePush = false;
	private bool	pauseFlag = false;
	private int pushNumber = 0;
	
	/// <summary>
	/// Push count at which the Move state switches back to NormalParam; zero turns the limit off.
	/// </summary>
	private int ModeLimitNumber;
	
	public const float ChangeSpeedNormal = 2.5f;
	public const float ChangeSpeedFast = 5.0f;
	public const float ChangeSpeedLow = 0.5f;
	
	private float	changeSpeed = Dozer.ChangeSpeedNormal;
	private Vector3 position = new Vector3();
	
#region public method
	
	public void SetPause(bool pause) {
		this.pauseFlag = pause;
	}
	
#endregion
	
#region MonoBehaviour method
	
	// Use this for initialization
	void Start () {
		this.state = State.Initialize;
		this.startPos = this.transform.position;
		this.position = this.startPos;
	}
	
	void FixedUpdate()  {
		if(!MissionGlobal.IsEnable) {
			return;
		}
		if(this.ForceStop) {
			return;
		}
		//ポーズ中は止まる
		if(pauseFlag || MissionGlobal.Skill.Pusher.IsStopPusher())
		{
			// Sending the last position again holds the body still while it is paused.
			this.rigidbody.MovePosition(this.position);
			return;
		}
		switch(this.state) {
			case State.Initialize:
				this.MoveTime = 0.0f;
				this.Move(this.MoveTime);
				this.state = State.Standby;
				break;
			case State.Move:
				this.MoveTime += Time.deltaTime;
				this.Move(this.MoveTime);
				// Keeps MoveTime within one period; e.g. with a period of 4.0, a time of 4.02
				// becomes 0.02.
				if(this.MoveTime > this.currentParam.MoveTime) {
					this.MoveTime -= this.currentParam.MoveTime;
				}
				//押し込み回数上限到達時にパラメータを戻す。
				if((ModeLimitNumber > 0) && ModeLimitNumber <= pushNumber)
				{
					ModeLimitNumber = 0;
					this.SetNormalParam();
				}
				break;
			case State.ChangeParam:
				this.MoveTime	= 0.0f;
				this.pushNumber	= 0;
				this.MoveFront	= false;
				// pushNumber and MoveFront are cleared above, so the slide starts a new push count
				// and the first Move step after it cannot count a push.
				if(this.MovePosition(this.nextParam.MoveFar)) {
					this.currentParam = this.nextParam;
					this.state = State.Move;
					this.changeSpeed = Dozer.ChangeSpeedNormal;
				}
				break;
			case State.Standby:
				//nothing
				break;
		}
	}
	
#endregion
	
	private void Move(float time) {
		// The phase starts at π/2, so at time 0 the offset equals MoveFar. With NormalParam, time
		// 0 gives 0.5, and half a period (2.0) gives -1.5 + 2.0 × (-1) = -3.5.
		theta = Mathf.PI * 2.0f * time / this.currentParam.MoveTime + (Mathf.PI * 0.5f);
		this.offset = this.currentParam.MoveNear + (this.currentParam.MoveFar - this.currentParam.MoveNear) * Mathf.Sin(theta);
		float beforePos = this.position.z;
		this.position.Set(this.startPos.x, this.startPos.y, this.startPos.z + this.offset);
		float afterPos = this.position.z;
		//ブルドーザーの現在位置が以前に比べ、
		//前進してめり込んでいる状態で、フラグが立ってなかったら
		//前進を開始し、モンスターを押している状態へ移行。
		//そして再度、後進し始めたら、押している状態から移行したとして
		//モンスターに押された回数を計算に加えている。
		if(afterPos > beforePos) {
			if(this.MoveFront) {
				this.pushNumber++;
			}
			this.MoveFront = false;
		} else {
			this.MoveFront = true;
		}
		this.rigidbody.MovePosition(this.position);
	}
	
	private bool MovePosition(float toOffset) {
		//次のポジションに到達したか否かを取得
		if(Mathf.Abs(toOffset - this.offset) < 0.1f) {
			this.rigidbody.MovePosition(this.position);
			return true;
		}
		float speed = this.changeSpeed * Time.deltaTime;
		// The sign is flipped so that offset -= speed always moves toward toOffset.
		if(toOffset - this.offset > 0.0f) {
			speed *= -1.0f;
		}
		this.offset -= speed;
		this.position.Set(this.startPos.x, this.startPos.y, this.startPos.z + this.offset);
		this.rigidbody.MovePosition(this.position);
		return false;
	}
	
	public void Play(bool flag) {
		if(flag) {
			this.state = State.Move;
		} else {
			this.state = State.Standby;
		}
	}
	
	public void SetNormalParam() {
		if(this.lastAllRangePush) {
			return;
		}
		this.changeSpeed = Dozer.ChangeSpeedNormal;
		this.nextParam = Dozer.NormalParam;
		this.state = State.ChangeParam;
	}
	
	public void SetAllrangeParam() {
		if(this.lastAllRangePush) {
			return;
		}
		// The slide speed grows with the distance of local z from 2.3 and is clamped to [0.5,
		// 5.0]; e.g. a local z of -1.5 gives 3.8 / 2.4047618 ≈ 1.58.
		this.changeSpeed = Mathf.Abs(2.3f - this.transform.localPosition.z) / 2.4047618f;
		if(this.changeSpeed > Dozer.ChangeSpeedFast) {
			this.changeSpeed = Dozer.ChangeSpeedFast;
		}
		if(this.changeSpeed < Dozer.ChangeSpeedLow) {
			this.changeSpeed = Dozer.ChangeSpeedLow;
		}
		this.nextParam = Dozer.AllRangeParam;
		this.state = State.ChangeParam;
	}
	
	public void SetCustomParam(DozerParam param) {
		SetCustomParam(param, Dozer.ChangeSpeedFast);
	}
	
	public void SetCustomParam(DozerParam param, float changeSpeed) {
		if(this.lastAllRangePush) {
			return;
		}
		this.changeSpeed = changeSpeed;
		this.nextParam = param;
		this.state = State.ChangeParam;
		
	}
	
	public void SetLastAllRangePush() {
		this.SetAllrangeParam();
		// The flag is set after the call because SetAllrangeParam returns early once the flag is
		// on.
		this.lastAllRangePush = true;
	}
	
	public void SetOneShotAllRange(int n) {
		if(this.lastAllRangePush) {
			return;
		}
		this.SetCustomParam(Dozer.AllRangeParam);
		// ChangeParam resets pushNumber to 0, and the Move state then compares it against this
		// limit.
		ModeLimitNumber = n;
	}
	
	public bool IsAllRange() {
		// These are reference comparisons with the shared static instance, so a separate
		// DozerParam holding the same values does not count as all-range.
		if(this.nextParam == Dozer.AllRangeParam ||
			this.currentParam == Dozer.AllRangeParam
		) {
			return true;
		}
		return false;
	}
	
	public float NearPosition { get {
		// nextParam is checked first, so during a pending change this reports the target's near
		// value.
		if(nextParam != null) {
			return nextParam.MoveNear;
		}
		if(currentParam != null) {
			return currentParam.MoveNear;
		}
		return NormalParam.MoveNear;
	}}
	
	public float MovePositionRatio { get {
		if(currentParam == null || currentParam.MoveTime <= 0) {
			return 0.0f;
		}
		// For example, MoveTime 1.0 with a period of 4.0 gives 0.25.
		return MoveTime / currentParam.MoveTime;
	}}
}

/**
 * 遠近位置と移動にかける時間
 */
public class DozerParam {
	/// <summary>
	/// near and far are z offsets from the start position; time is the period of one full
	/// back-and-forth cycle in seconds.
	/// </summary>
	public DozerParam(float near, float far, float time) {
		this.MoveNear 	= near;
		this.MoveFar	= far;
		this.MoveTime	= time;
	}
	public float MoveNear {
		get; set;
	}
	public float MoveFar {
		get; set;
	}
	public float MoveTime {
		get; set;
	}
}
