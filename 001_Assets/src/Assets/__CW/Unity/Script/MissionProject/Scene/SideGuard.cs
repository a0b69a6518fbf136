/*
 * Moves a guard up and down, plus a wiper that slides sideways, through MovePosition calls in
 * FixedUpdate. SetPosition, SetForceTop and Crash only set state; FixedUpdate then moves offset
 * (height) and wiperOffset (sideways) toward that state's target. The guard rises first, and the
 * wiper extends only once full height is reached; lowering retracts both at once. Crash swaps a
 * raised guard for a spawned effect, parks the guard at its start and waits two seconds before it
 * can move again.
 */
using UnityEngine;

public class SideGuard : MonoBehaviour
{


    public enum State
    {
        Top = 0,
        Bottom,
        ForceTop,
        CrashWait
    }

    public const float UpperRange = 20f;
    public const float MoveSpeed = 10.5f;
    public const float WiperRange = 4.5f;
    public const float WiperSpeed = 2f;

    public GameObject Wiper;
    public GameObject CrashAnimationPrefab;

    /// <summary>
    /// Captured in Start. Every move is relative to it, so Start must run first.
    /// </summary>
    private Vector3 startPos;

    private float offset;

    private bool wiper;
    private float wiperOffset;
    private float wiperOffsetX;

    private Vector3 wiperStartPos;

    private GameObject crashAnimation;
    private float timeCrashWait;

    private State state;
	
	public void SetPosition(bool up)
	{
        // ForceTop and CrashWait can't be overridden here.
        if (state == State.ForceTop || state == State.CrashWait)
        {
            return;
        }

        if (up)
        {
            state = State.Top;
        }
        else
        {
            state = State.Bottom;
        }
	}

    public void SetForceTop(bool on)
    {
        if (on)
        {
            state = State.ForceTop;
        }
        else
        {
            // Clearing always sets Bottom, whatever the current state.
            state = State.Bottom;
        }
    }

    public void Crash()
    {
        if (CrashAnimationPrefab == null )
        {
            return;
        }

        // Only a raised guard, in Top or ForceTop, crashes.
        if (state == State.Bottom || state == State.CrashWait)
        {
            return;
        }

        // Position is read before ForceHide moves the guard back to its start.
        Vector3 pos = transform.position;

        ForceHide();

        crashAnimation = Instantiate(CrashAnimationPrefab) as GameObject;
        crashAnimation.transform.position = pos;

        state = State.CrashWait;
        timeCrashWait = 0f;

    }

    public void ForceHide()
    {
        // Teleports through the transform and zeroes offset. wiperOffset is left as it is.
        transform.position = startPos;
        Wiper.transform.position = wiperStartPos;
        offset = 0f;
        state = State.Bottom;
    }

    public State GetState()
    {
        return state;
    }



    void Start()
    {
        state = State.Bottom;
        startPos = transform.position;
        wiperStartPos = Wiper.transform.position;
    }

    void FixedUpdate()
    {
        switch (state)
        {
            case State.Bottom:
                // Keeps moving while the guard is above its start or the wiper is still out.
                if (transform.position.y > startPos.y || wiperOffset > 0f)
                {
                    offset -= MoveSpeed * Time.deltaTime;
                    if (offset < 0f)
                    {
                        offset = 0f;
                    }
                    rigidbody.MovePosition(startPos + new Vector3(0f, offset, 0f));

                    wiperOffset -= WiperSpeed * Time.deltaTime;
                    SyncWiper();
                }
                break;

            case State.Top:
            case State.ForceTop:
                // E.g. rising 20 at 10.5 per second takes about 1.9 s, then the wiper needs 2.25 s
                // more to reach 4.5.
                if (transform.position.y < startPos.y + UpperRange || wiperOffset < WiperRange)
                {
                    offset += MoveSpeed * Time.deltaTime;
                    if (offset > UpperRange)
                    {
                        offset = UpperRange;
                        // The wiper extends only on frames where offset is capped at full height.
                        wiperOffset += WiperSpeed * Time.deltaTime;
                    }
                    rigidbody.MovePosition(startPos + new Vector3(0f, offset, 0f));
                    SyncWiper();
                }
                break;

            case State.CrashWait:

                timeCrashWait += Time.deltaTime;
                // After two seconds the effect is destroyed and the guard can be raised again.
                if (timeCrashWait > 2f)
                {
                    if (crashAnimation != null)
                    {
                        Destroy(crashAnimation);
                    }
                    crashAnimation = null;
                    state = State.Bottom;
                }

                break;

            default:
                break;
        }
    }


    private void SyncWiper()
    { 
        if (wiperOffset > WiperRange)
        {
            wiperOffset = WiperRange;
        }

        if (wiperOffset < 0f)
        {
            wiperOffset = 0f;
        }

        // A wiper on the positive x side slides toward lower x and the other toward higher x; both
        // also rise with offset.
        if (wiperStartPos.x > 0f)
        {
            wiperOffsetX = wiperOffset * -1f;
        }
        else
        {
            wiperOffsetX = wiperOffset;
        }

        Wiper.rigidbody.MovePosition(wiperStartPos + new Vector3(wiperOffsetX, offset, 0f));
    }

}
