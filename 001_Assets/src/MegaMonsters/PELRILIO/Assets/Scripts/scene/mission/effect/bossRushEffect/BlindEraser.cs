/*
 * Plays one shrinking patch at a given point. Play places it at full scale, and Update shrinks x
 * and y toward 0 unless paused. When x reaches 0 the state goes to End, which the next frame turns
 * back into Idle while parking the object off-screen.
 */
using UnityEngine;

// ボスラッシュ限定
public class BlindEraser : MonoBehaviour
{
	//---------------------
	// パブリック
	public enum State : int
	{
		Idle,
		Anim,
		End,
	}
		
	//---------------------
	// プライベート
	private	float defaultAnimSpeed	= 0.1f;
	
	private Vector3	standByLocation	= new Vector3( 0f, 10000f, 0f );
	private Vector3	effectScale		= Vector3.one;
	
	private bool pauseEnabled;

	public State currentState { get; private set; }
	
	public bool IsReady
	{
		get
		{
			return (currentState == State.Idle);
		}
	}
	
	//------------------------------------

	void Start()
	{
		// 最初は実行しない
		currentState = State.Idle;

		this.transform.localPosition = standByLocation;
		this.transform.localScale    = effectScale;
	}
		
	void Update()
	{
		switch(currentState)
		{
		case State.Idle:
			break;
		case State.Anim:

			if ( pauseEnabled == true )
			{
				break;
			}

			// Scale drops by speed per second, so speed 0.1 takes 10 seconds from 1 to 0 and 0.5
			// takes 2; z stays 1.
			effectScale.x -= defaultAnimSpeed * Time.deltaTime;
			effectScale.y -= defaultAnimSpeed * Time.deltaTime;

			effectScale.x = Mathf.Max ( effectScale.x, 0f );
			effectScale.y = Mathf.Max ( effectScale.y, 0f );
			this.transform.localScale = effectScale;

			if ( effectScale.x <= 0f )
			{
				currentState = State.End;
			}
			break;
			
		// End lasts one frame, during which IsReady is false.
		case State.End:
			currentState = State.Idle;
			this.transform.localPosition = standByLocation;
        	break;
		}
	}
	
	public void Play( Vector3 pos, float speed )
	{
		defaultAnimSpeed	= speed;
		currentState 		= State.Anim;

		this.transform.localPosition = pos;
		effectScale.Set( 1f, 1f, 1f );
		this.transform.localScale = effectScale;
	}

	public void Pause( bool pause )
	{
		pauseEnabled = pause;
	}
}
