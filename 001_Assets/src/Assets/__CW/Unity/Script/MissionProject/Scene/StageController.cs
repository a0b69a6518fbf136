/*
 * Runs the stage shake. PusherShake picks one of three prebuilt animations for this object, gives
 * the object a Rigidbody, stops the dozer, disables the checkers and starts the scrapers. Update
 * then steps the animation each frame. When the animation ends, OnEndShake undoes those changes
 * and extends scraping, and the cleanup logic runs twice, one second apart, before the state
 * returns to Normal. Everything is frozen while MissionGlobal.IsEnable is false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class StageController : MonoBehaviour
{
    public enum StageState
    {
        Normal = 0,
        ShakeWait,
        ShakeEnd,
        CleanUpWait
    }

    public AnimationObject PusherRootAnimation;

    //粉のたまりスクレイパー 横２つのもの
    public InnerCoinScraper[] Scrapers;
    //ゴーバック無しの粉判定
	public InnerCoinChecker[] Checkers;


	public StageState State;
	private PhysicsAnimation CurrentShake;
    private float stateTimer;
    private float cleanUpCount;
	
	/// <summary>
	/// Built once in Awake, all on this GameObject, so each animation captures the pose at that
	/// time and ForceReset returns there.
	/// </summary>
	private Dictionary<String, PhysicsAnimation> shakes = new Dictionary<string, PhysicsAnimation>();

    public InnerCoinCheckerLogic InnerCoinCheckerLogic = new InnerCoinCheckerLogic();

	private void Awake()
	{
		shakes.Add(AnimationObject.PusherShakePlayer, PusherShakeAnimationFactory.CreateShakeFrontExp(this.gameObject));
        shakes.Add(AnimationObject.PusherShakeEnemy, PusherShakeAnimationFactory.CreateShakeSide(this.gameObject));
        shakes.Add(AnimationObject.PusherShakeEnemySmall, PusherShakeAnimationFactory.CreateShakeSideSmall(this.gameObject));	
	}

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
        if ( !MissionGlobal.IsEnable)
        {
            return;
        }

		switch( State)
		{
            case StageState.ShakeWait:
			if (CurrentShake != null)
			{
				CurrentShake.OnUpdate();

				// IsPlaying turns false once the animation passes its end and returns to Ready.
				if (!CurrentShake.IsPlaying())
				{
					State = StageState.ShakeEnd;
				}
			}
			else
			{
				State = StageState.ShakeEnd;
			}

			break;

            case StageState.ShakeEnd:
        		OnEndShake();
            // Cleanup runs 1 s and 2 s after the shake: count 2 drops to 1 and the timer restarts,
            // then drops to 0 and the state becomes Normal.
            stateTimer = 1.0f;
            cleanUpCount = 2.0f;
            State = StageState.CleanUpWait;
            break;

            case StageState.CleanUpWait:
            stateTimer -= Time.deltaTime;
            if (stateTimer <= 0.0f)
            {
                this.InnerCoinCheckerLogic.CleanUpInnerCoins();

                cleanUpCount--;
                if (cleanUpCount > 0.0f)
                {
                    stateTimer = 1.0f;
                }
                else
                {
                    State = StageState.Normal;
                }
            }
            break;

            case StageState.Normal:
		    default:
			break;
		}
	}

	public bool IsShaking()
	{
        // CleanUpWait isn't included, so a new shake may start during cleanup.
        if (State == StageState.ShakeWait || State == StageState.ShakeEnd)
		{
			return true;
		}

		return false;
	}

	/// <summary>
    /// 反復横跳び的なやつ
	/// </summary>
    public void PusherShake(string animation)
	{
        if (IsShaking())
        {
            return;
        }


        // Wakes every pooled drop object so that resting ones are simulated while the pusher
        // moves.
        System.Collections.Generic.List<AbstractDropObject> coinl = MissionGlobal.Stage.Stage3D.DropObjectPool.GetAllObject();
        for (int i = 0; i < coinl.Count; i++)
        {
        coinl[i].gameObject.rigidbody.WakeUp();
        }


		// The indexer throws for an unknown key; the null check only catches a null stored value.
		CurrentShake = shakes[animation];

		if (CurrentShake == null)
		{
			return;
		}
		float Time = CurrentShake.GetAnimationLength();

        // Scrapers run for the animation's length, e.g. 0.83 s for the side shake.
        StartInnerCoinScraper(Time);

		// Play reads this rigidbody, so it is added first. It is kinematic with no gravity, so
		// only MovePosition and MoveRotation move it.
		if (this.gameObject.rigidbody == null)
		{
            Rigidbody r = this.gameObject.AddComponent<Rigidbody>();
			r.isKinematic = true;
			r.useGravity = false;
			r.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		}
		
		CurrentShake.Play();

        MissionGlobal.Stage.Stage3D.Dozer.ForceStop = true;

        for (int i = 0; i < Checkers.Length; i++)
        {
            Checkers[i].IsEnable = false;
        }

        State = StageState.ShakeWait;
	}

    private void OnEndShake()
    {
        if (this.gameObject.rigidbody != null)
        {
            // Removes the rigidbody that was added for the shake.
            Destroy(base.rigidbody);
        }

        MissionGlobal.Stage.Stage3D.Dozer.ForceStop = false;
        //少なくとも15秒は削り動作をする
        float count = Scrapers[0].ScrapeTime;
        if (count < 15f)
        {
            StartInnerCoinScraper(15f - count);
        }

        for (int i = 0; i < Checkers.Length; i++)
        {
            Checkers[i].IsEnable = true;
        }
    }

    public void StartInnerCoinScraper(float time)
    {
        for (int i = 0; i < Scrapers.Length; i++)
        {
            Scrapers[i].StartScrape(time);
        }
    }


	public void ForceCancelPusherShake()
	{
		// Only restores the pose; the animation and stage states are unchanged.
		if (CurrentShake != null)
		{
			CurrentShake.ForceReset();
		}
	}


	public void SetPause(bool pause)
	{
		// A paused animation still counts as playing, so ShakeWait keeps waiting.
		if (CurrentShake != null)
		{
			CurrentShake.Pause = pause;
		}
	}
	
}
