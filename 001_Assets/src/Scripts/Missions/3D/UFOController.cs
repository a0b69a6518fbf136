/*
 * Runs one UFO appearance as a state machine and mirrors it onto 2D overlay elements. StartUFO is
 * accepted only from Hide. It shows the model and HP counter, plays the move animation once and
 * the state animation on loop, and sets the lifetime to the move animation's length. Update goes
 * from Start to Play, then to Exit when the lifetime runs out, or to Break and End when
 * OnUFOTriggerEnter brings HP to zero; End returns to Hide. The Listener in Param gets Start, Hit,
 * Break, Exit and Hide events. Setting Pause moves Play into Pause and back, and LateUpdate keeps
 * the overlay over the UFO while it is not hidden.
 */
using UnityEngine;

public class UFOController : MonoBehaviour
{
	public delegate void StateChangeCallBack(State state, Param param);
	
	public State UFOState;

	public UFO UFO;
	public Param UFOParam;

	public AnimationObject AnimationMove;
	public AnimationObject AnimationStateHit;
	public AnimationObject AnimationStateUFO;

	public bool Pause;

	public enum State
	{
		Hide,
		Start,
		Play,
		Break,
		Exit,
		End,

		Hit,
		Pause,
	}

	public class Param
	{
		public int HP = 2;

		public string AnimationFileMove = "TestUFOMove";

		public string AnimationFileState = "TestUFO";

		public string AnimationFileHit = "TestUFOHit2";

		public StateChangeCallBack Listener;
	}

	private Vector3 tmpV = new Vector3();
	/// <summary>
	/// Counts down the remaining move-animation time in Play, and the 0.7 s break delay in Break.
	/// </summary>
	private float timer = 0.0f;
	/// <summary>
	/// Counts down the 0.35 s hit flash; when it reaches zero during Play, the model goes back to
	/// Normal.
	/// </summary>
	private float timerHit = 0.0f;

	public UFOController()
	{
	}

	private void Awake()
	{
		// UFO reports trigger hits through Parent, so the link is set before anything else.
		UFO.Parent = this;
		SetVisible(false);
	}

	private void Update()
	{
		if (!MissionGlobal.IsEnable)
			return;
		
		switch (UFOState) {
		case State.Hide:
			break;

		case State.Start:
			this.SendEvent(State.Start);
			UFOState = State.Play;
			break;

		case State.Play:
			if (Pause) {
				SetPauseAnimation(true);
				UFOState = State.Pause;
			} else {
				timer -= Time.deltaTime;

				// Running out of lifetime means the UFO left without being broken; Exit reports
				// that on the next frame.
				if (timer <= 0.0f)
					UFOState = State.Exit;

				if (timerHit > 0.0f) {
					timerHit -= Time.deltaTime;

					if (timerHit <= 0.0f)
						UFO.ChangeState(global::UFO.UFOState.Normal);
				}
			}
			break;

		case State.Break:
			timer -= Time.deltaTime;

			if (timer <= 0.0f) {
				UFOState = State.End;
				this.SendEvent(State.Break);
			}
			break;

		case State.Exit:
			UFOState = State.End;
			this.SendEvent(State.Exit);
			break;

		case State.End:
			// Hide is set before the Hide event is sent, so a listener may call StartUFO from that
			// event and pass its Hide check at once.
			UFOState = State.Hide;
			SetVisible(false);
			SetVisible2D(false);
			this.SendEvent(State.Hide);
			break;

		case State.Pause:
			if (!Pause) {
				SetPauseAnimation(false);
				UFOState = State.Play;
			}
			break;
		}
	}

	private void LateUpdate()
	{
		if (!MissionGlobal.IsEnable)
			return;

		if (UFOState == State.Hide)
			return;

		SyncOverlayPosition();
	}

	public void SetVisible(bool visible)
	{
		this.gameObject.SetActive(visible);

		if (visible) 
			UFO.ChangeState(global::UFO.UFOState.Normal);
		else
			UFO.ChangeState(global::UFO.UFOState.Hide);


		// A hidden controller is also moved far off to (-1000, -1000, -1000); a shown one goes
		// back to the local origin.
		if (visible) 
			this.gameObject.transform.localPosition = Vector2.zero;
		else
			this.gameObject.transform.localPosition = new Vector3(-1000, -1000, -1000);
	}

	public void SetVisible2D(bool visible)
	{
		MissionGlobal.Stage.GUI2D.UFOGimmick.UFOHPCount.gameObject.SetActive(visible);
	}

	public void StartUFO(Param param)
	{
		if (UFOState != State.Hide)
			return;

		this.UFOParam = param;
		this.SetVisible(true);
		this.SetVisible2D(true);

		// The lifetime equals the move animation's length, so the UFO exits as its path ends
		// unless it is broken first.
		timer = AnimationMove.GetAnimationLength(param.AnimationFileMove);
		AnimationMove.SetWrapMode(WrapMode.Once);
		AnimationMove.StartAnimation(param.AnimationFileMove);

		AnimationStateUFO.SetWrapMode(WrapMode.Loop);
		AnimationStateUFO.StartAnimation(param.AnimationFileState);

		SyncOverlayPosition();
		MissionGlobal.Stage.GUI2D.UFOGimmick.UFOHPCount.Text = UFOParam.HP.ToString();

		UFOState = State.Start;
	}

	public void OnUFOTriggerEnter(AbstractDropObject drop)
	{
		// Only coins that hit during Play while the model is Normal count; during the 0.35 s Hit
		// flash, coins are ignored.
		if (UFOState != State.Play)
			return;

		if (!CoinMulti.IsCoin(drop.GetDropObjectType()))
			return;

		if (this.UFO.State != global::UFO.UFOState.Normal)
			return;

		// HP never goes below zero; a hit at zero still plays the hit effects and sends Hit.
		if (UFOParam.HP > 0)
			UFOParam.HP--;
		
		// Sound
		MissionGlobal.Stage.SE.Play(SeID.Hit);

		// Disp
		AnimationStateHit.StartAnimation(UFOParam.AnimationFileHit);

		// Counter
		MissionGlobal.Stage.GUI2D.UFOGimmick.UFOHPCount.Text = UFOParam.HP.ToString();

		// Particle
		MissionGlobal.Stage.GUI2D.UFOGimmick.HitEffect.StartEffect();

		// UFO
		UFO.ChangeState(global::UFO.UFOState.Hit);
		timerHit = 0.35f;

		SendEvent(State.Hit);

		// With HP 2, two coin hits at least 0.35 s apart break the UFO. The move animation freezes
		// in place, and End and the Break event follow after 0.7 s.
		if (UFOParam.HP <= 0) {
			AnimationMove.SetPause(true);
			UFOState = State.Break;
			timer = 0.7f;
		}
	}

	private void SendEvent(State state)
	{
		// The listener gets the shared Param, so it sees the HP this controller has already
		// lowered.
		if (UFOParam != null && UFOParam.Listener != null)
			UFOParam.Listener(state, UFOParam);
	}

	private void SyncOverlayPosition()
	{
		Camera mainCam = MissionGlobal.Stage.MainCamera;
		Camera guiCam = MissionGlobal.Stage.GUICamera;

		// Projects the UFO's world position to the screen through the main camera, then back into
		// the GUI camera's world space, and places the overlay 50 units below that point.
		Vector3 pos = mainCam.WorldToScreenPoint(this.UFO.transform.position);
		Vector3 guiPos = guiCam.ScreenToWorldPoint(pos);
		tmpV.Set(guiPos.x, guiPos.y - 50.0f, 0.0f);
		MissionGlobal.Stage.GUI2D.UFOGimmick.UFOOverlay.transform.localPosition = tmpV;
	}

	private void SetPauseAnimation(bool pause)
	{
		AnimationMove.SetPause(pause);
		AnimationStateHit.SetPause(pause);
		AnimationStateUFO.SetPause(pause);

		// Pausing also deactivates the UFO model and the HP counter, so the UFO is not shown and
		// does not take trigger hits while paused.
		this.UFO.gameObject.SetActive(!pause);
		MissionGlobal.Stage.GUI2D.UFOGimmick.UFOHPCount.gameObject.SetActive(!pause);
	}
}
