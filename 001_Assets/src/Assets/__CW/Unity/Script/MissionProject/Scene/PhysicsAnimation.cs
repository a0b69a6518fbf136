/*
 * Plays a keyframed motion on a GameObject by moving its Rigidbody through MovePosition and
 * MoveRotation. Initialize records the start pose. Play, allowed only from Ready, resets Timer,
 * grabs the rigidbody and calls each plugin's OnStart. While playing, each OnUpdate sets all six
 * channels (x, y, z of position and rotation) by linear interpolation between the keys around
 * Timer, calls the plugins, then advances Timer. Once Timer passes the latest key, the pose is
 * restored, plugins get OnEnd and the state returns to Ready.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 物理アニメ動かすよ
/// </summary>
public class PhysicsAnimation
{
	public enum PhysicsAnimationState
	{
		Ready = 0,
		Play = 1,
		Pause = 2
	}

	public enum Coordinate
	{
		X = 0,
		Y,
		Z
	}

	public enum MoveType
	{
		Position = 0,
		Rotation
	}

	public enum SpeedType
	{
		Linear = 0,
		FastSlow,
		SlowFast
	}


	public interface Plugin
	{
		void OnStart();
		void OnUpdate(float time);
		void OnEnd();
	};


	/// <summary>
	/// Keyframe: at FrameTime seconds after Play, the channel chosen by MoveType and Coordinate
	/// reaches Value. Value is an absolute world coordinate or Euler angle, not an offset.
	/// </summary>
	public class Param
	{
		public float Value;
		public float FrameTime;
		public Coordinate Coordinate;
		public SpeedType SpeedType;
		public MoveType MoveType;

		public Param() { }

		public Param(MoveType m, Coordinate c, SpeedType s, float k , float t)
		{
			MoveType = m;
			Coordinate = c;
			SpeedType = s;
			Value = k;
			FrameTime = t;
		}
	}

	public PhysicsAnimationState State;

	public GameObject Parent;

	public Rigidbody Target;

	/// <summary>
	/// Captured by Initialize. These are the defaults for channels with no key reached yet, and
	/// ForceReset restores them.
	/// </summary>
	public Vector3 StartPosition;
	public Quaternion StartRotation;

	public float Timer;

	public bool Pause;

	public List<Param> Params = new List<Param>();

	public List<Plugin> Plugins = new List<Plugin>();

	private Vector3 tmpV = new Vector3();


	public void Initialize(GameObject parent)
	{
		this.Parent = parent;
		StartPosition = parent.transform.position;
		StartRotation = parent.transform.rotation;
	}


	public void OnUpdate()
	{
		switch (State)
		{
			case PhysicsAnimationState.Ready:
				break;

			case PhysicsAnimationState.Play:
				// While paused the case exits here, so plugins aren't updated, Timer doesn't
				// advance and the pose freezes.
				if (Pause)
				{
					break;
				}
				else
				{
					ProcOnOneStep();
				}

				for (int i = 0; i < Plugins.Count; i++)
				{
					Plugins[i].OnUpdate(Timer);
				}

				// Timer advances after the step, so the first frame plays the pose at time 0 and
				// plugins first receive 0.
				Timer += Time.deltaTime;
				// Ends once Timer passes the longest key time. With no keys the length is 0, so
				// play ends on the first frame.
				if (GetAnimationLength() < Timer)
				{
					ForceReset();

					for (int i = 0; i < Plugins.Count; i++)
					{
						Plugins[i].OnEnd();
					}

					State = PhysicsAnimationState.Ready;
				}

				break;
		}

	}

	public void Play()
	{
		// Ignored unless Ready, so a running animation is never restarted.
		if (State != PhysicsAnimationState.Ready)
		{
			return;
		}

		Timer = 0;
		// The rigidbody is fetched at Play time, so the owner must add it before calling.
		Target = Parent.rigidbody;
		State = PhysicsAnimationState.Play;
		for (int i = 0; i < Plugins.Count;i++ )
		{
			Plugins[i].OnStart();
		}
	}


	public bool IsPlaying()
	{
		if (State == PhysicsAnimationState.Play)
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Sets the transform directly rather than through the rigidbody and drops Target. State is
	/// left as it is.
	/// </summary>
	public void ForceReset()
	{
		Parent.transform.position = StartPosition;
		Parent.transform.rotation = StartRotation;
		Target = null;
	}


	public float GetAnimationLength()
	{

		float len = 0.0f;
		for (int i = 0; i < Params.Count; i++)
		{
			Param p = Params[i];
			if (len < p.FrameTime)
			{
				len = p.FrameTime;
			}
		}

		return len;
	}

	private void ProcOnOneStep()
	{
		// A channel with no key at or before Timer takes its start value.
		Vector3 startEuler = StartRotation.eulerAngles;
		Target.MoveRotation(Quaternion.Euler(calc(Coordinate.X, MoveType.Rotation, startEuler.x), calc(Coordinate.Y, MoveType.Rotation, startEuler.y), calc(Coordinate.Z, MoveType.Rotation, startEuler.z)));

		tmpV.Set(calc(Coordinate.X, MoveType.Position, StartPosition.x),calc(Coordinate.Y, MoveType.Position, StartPosition.y), calc(Coordinate.Z, MoveType.Position, StartPosition.z));
		Target.MovePosition(tmpV);
	}

	private float calc(Coordinate coodinate, MoveType move, float defaultvalue)
	{
		Param start;
		Param end;


		searchStartEnd(Params, Timer, coodinate, move, out start, out end);

		float num = calcStartEnd(start,end, Timer, defaultvalue);

		return num;
	}



	/// <summary>
	/// start gets the matching key with the greatest FrameTime at or before now, and end the one
	/// with the smallest FrameTime after it. With equal times the earlier list entry wins.
	/// </summary>
	private void searchStartEnd(List<Param> paramList, float now, Coordinate coordinate, MoveType move, out Param start , out Param end )
	{
		start = null;
		end = null;

		for (int i = 0; i < paramList.Count; i++)
		{
			Param p = paramList[i];
			if (p.MoveType != move)
			{
				continue;
			}

			if (p.Coordinate != coordinate)
			{
				continue;
			}

			if (p.FrameTime <= now)
			{
				if (start == null)
				{
					start = p;
				}
				else if (start.FrameTime < p.FrameTime)
				{
					start = p;
				}
			}
			else if (end == null)
			{
				end = p;
			}
			else if (end.FrameTime > p.FrameTime)
			{
				end = p;
			}
		}
	}

	private float calcStartEnd(Param start , Param end,float now , float defaultValue )
	{
		// Before a channel's first key, the default is used even if a later key exists.
		if (start != null)
		{
			// Past the last key, the channel holds that key's value.
			if (end == null)
			{
				return start.Value;
			}

			// end.FrameTime > now >= start.FrameTime keeps the divisor positive. E.g. keys (0.15,
			// 8) and (0.33, -2.72) at now 0.24 give -10.72*0.09/0.18+8 = 2.64.
			return (end.Value - start.Value) * (now - start.FrameTime) / (end.FrameTime - start.FrameTime) + start.Value;
		}

		return defaultValue;
	}

}
