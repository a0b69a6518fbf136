/*
 * Builds preset shake animations for a pusher object. Each creator makes a PhysicsAnimation on the
 * given root, which captures the root's current pose, then adds keyframes from that pose and fixed
 * values, and attaches plugins that fire side effects while it plays. The caller plays the result
 * and must give the root a Rigidbody first. ShakeSEPlugin plays one sound effect on the first
 * update of each play. ShakeFrontPlugin pushes the loose drop objects with explosion forces,
 * spread over four updates.
 */
using UnityEngine;

/// <summary>
/// 押し出し揺れ動作の共通パーツ処理
/// </summary>
public class PusherShakeAnimationFactory
{
	/// <summary>
	/// 横
	/// </summary>
	/// <param name="pusherRoot"></param>
	/// <returns></returns>
	public static PhysicsAnimation CreateShakeSide(GameObject pusherRoot)
	{
		PhysicsAnimation anim = new PhysicsAnimation();

		anim.Initialize(pusherRoot);

		// Keys hold absolute values, so the first and last keys use the current angle and x to
		// start and end at the present pose.
		Quaternion q = pusherRoot.transform.rotation;
		Vector3 p = pusherRoot.transform.position;
		// Rotation Z swings to 8, -2.72, 8 and -2.7, then returns at 0.83 s, which sets the
		// animation length.
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.Z, PhysicsAnimation.SpeedType.Linear, q.eulerAngles.z, 0.0f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.Z, PhysicsAnimation.SpeedType.Linear, 8.0f, 0.15f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.Z, PhysicsAnimation.SpeedType.Linear, -2.72f, 0.33f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.Z, PhysicsAnimation.SpeedType.Linear, 8.0f, 0.50f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.Z, PhysicsAnimation.SpeedType.Linear, -2.7f, 0.67f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.Z, PhysicsAnimation.SpeedType.Linear, q.eulerAngles.z, 0.83f));
		// Position X is back at p.x by 0.50 s and holds there while the rotation finishes.
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Position, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, p.x, 0.0f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Position, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, 2.95f, 0.08f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Position, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, -1.8f, 0.17f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Position, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, 1.8f, 0.28f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Position, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, p.x, 0.50f));

		anim.Plugins.Add(new ShakeSEPlugin(26));

		return anim;
		
	}

	
	/// <summary>
	/// 横小継ぎ
	/// </summary>
	/// <param name="pusherRoot"></param>
	/// <returns></returns>
	public static PhysicsAnimation CreateShakeSideSmall(GameObject pusherRoot)
	{
		PhysicsAnimation anim = new PhysicsAnimation();
		
		anim.Initialize(pusherRoot);
		
		Quaternion q = pusherRoot.transform.rotation;
		Vector3 p = pusherRoot.transform.position;
		// Smaller swings than CreateShakeSide, with the same 0.83 s length; x returns at 0.50 s.
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.Z, PhysicsAnimation.SpeedType.Linear, q.eulerAngles.z, 0.0f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.Z, PhysicsAnimation.SpeedType.Linear, 6.35f, 0.12f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.Z, PhysicsAnimation.SpeedType.Linear, -2.72f, 0.33f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.Z, PhysicsAnimation.SpeedType.Linear, 5f, 0.47f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.Z, PhysicsAnimation.SpeedType.Linear, -2.7f, 0.67f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.Z, PhysicsAnimation.SpeedType.Linear, q.eulerAngles.z, 0.83f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Position, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, p.x, 0.0f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Position, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, 0.9f, 0.20f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Position, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, -0.74f, 0.45f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Position, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, p.x, 0.50f));

		anim.Plugins.Add(new ShakeSEPlugin(26));
		return anim;
	}



	/// <summary>
	/// 前表示分
	/// </summary>
	/// <param name="pusherRoot"></param>
	/// <returns></returns>
	public static PhysicsAnimation CreateShakeFrontExp(GameObject pusherRoot)
	{
		PhysicsAnimation anim = new PhysicsAnimation();

		anim.Initialize(pusherRoot);
		
		Quaternion q = pusherRoot.transform.rotation;
		// Two keys with the same angle hold it for the first 0.1 s. The tilt to -10 peaks at 0.2 s
		// and returns by 0.6 s. There are no position keys, so position stays at the start pose.
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, q.eulerAngles.x, 0f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, q.eulerAngles.x, 0.1f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, -10.0f, 0.2f));
		anim.Params.Add(new PhysicsAnimation.Param(PhysicsAnimation.MoveType.Rotation, PhysicsAnimation.Coordinate.X, PhysicsAnimation.SpeedType.Linear, q.eulerAngles.x, 0.6f));

		// Plugins are called in list order on each update.
		anim.Plugins.Add(new ShakeFrontPlugin());
		anim.Plugins.Add(new ShakeSEPlugin(4));
		return anim;
	}
}







class ShakeSEPlugin : PhysicsAnimation.Plugin
{
	/// <summary>
	/// Reset by OnStart, so the sound plays once per play rather than once per plugin lifetime.
	/// </summary>
	private bool IsEnd;

	private int se = 4;
	public ShakeSEPlugin(int se)
	{
		this.se = se;
	}

	public void OnStart()
	{
		IsEnd = false;
	}

	public void OnUpdate(float time)
	{
		if (IsEnd)
		{
			return;
		}

		// Fires on the first update, at Timer 0. Updates skipped while paused don't count.
		MissionGlobal.Stage.SE.Play(se);
		IsEnd = true;
	}

	public void OnEnd()
	{
	}
}



class ShakeFrontPlugin : PhysicsAnimation.Plugin
{
	/// <summary>
	/// Number of updates the pool is split over; each update handles the indices where i % Phase ==
	/// count.
	/// </summary>
	private const int Phase = 4;

	private int count;

	private bool IsEnd;

	private Vector3 tmpV = new Vector3();


	public void OnStart()
	{
		IsEnd = false;
		count = 0;
	}

	public void OnUpdate(float time)
	{
		if (IsEnd)
		{
			return;
		}

		// Skips the first update, where Timer is still 0, so pushing starts one frame after the
		// shake begins.
		if (time < 0.01f)
		{
			return;
		}

		System.Collections.Generic.List<AbstractDropObject> coinl = MissionGlobal.Stage.Stage3D.DropObjectPool.GetAllObject();
		for (int i = 0; i < coinl.Count; i++)
		{
			// E.g. with count 1 this update handles indices 1, 5, 9 and so on.
			if (i % Phase != count )
			{
				continue;
			}

			AbstractDropObject ao = coinl[i];

			// Objects without a rigidbody, inactive ones and kinematic ones are left alone.
			if (ao.rigidbody == null)
			{
				continue;
			}

			if (!ao.gameObject.activeSelf)
			{
				continue;
			}

			if ( ao.gameObject.rigidbody.isKinematic)
			{
				continue;
			}

			// Woken so that a sleeping body reacts to the force.
			ao.gameObject.rigidbody.WakeUp();

			tmpV.Set(
				Random.Range(-0.1f , 0.1f)
				, -1f, 
				Random.Range(1.2f , 0.8f)
			);

			// Explosion of 1400 to 1600 with radius 10, centred one unit below the object with
			// random x and z offsets.
			ao.gameObject.rigidbody.AddExplosionForce(Random.Range(1400f , 1600f),ao.transform.position + tmpV,10f);
		}

		count++;
		// After four updates every pooled object has had its turn, and later updates return early.
		if (count == Phase )
		{
			IsEnd = true;
		}
	}

	public void OnEnd()
	{
	}
}
