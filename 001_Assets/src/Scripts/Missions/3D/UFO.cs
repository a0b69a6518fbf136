/*
 * Passes coin hits on the UFO model to its UFOController and swaps which of two child models is
 * shown. ChangeState shows ObjectNormal for Normal and ObjectHit for Hit. For Hide or any other
 * value it shows neither, then records the state. Awake starts the UFO hidden.
 */
using UnityEngine;

public class UFO : MonoBehaviour
{
	public UFOController Parent;

	public GameObject ObjectNormal;
	public GameObject ObjectHit;
	public static string AnimationRolling = "TestUFO";

	public enum UFOState
	{
		Hide,

		Normal,
		Hit,
	}

	public UFOState State;

	public void ChangeState(UFOState state)
	{
		switch (state) {
		case UFOState.Normal:
			if (ObjectNormal != null)
				ObjectNormal.gameObject.SetActive(true);
			if (ObjectHit != null) 
				ObjectHit.gameObject.SetActive(false);
			break;

		case UFOState.Hit:
			if (ObjectNormal != null)
				ObjectNormal.gameObject.SetActive(false);
			if (ObjectHit != null) 
				ObjectHit.gameObject.SetActive(true);
			break;

		case UFOState.Hide:
		default:
			if (ObjectNormal != null)
				ObjectNormal.gameObject.SetActive(false);
			if (ObjectHit != null) 
				ObjectHit.gameObject.SetActive(false);
			break;
		}
		State = state;
	}

	// Use this for initialization
	private void Awake()
	{
		ChangeState(UFOState.Hide);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!MissionGlobal.IsEnable)
			return;

		AbstractDropObject drop = other.gameObject.GetComponent<AbstractDropObject>();

		if (drop != null && Parent != null) {
			// CollidUFO marks each drop object on its first contact, so a coin that touches again
			// reports to Parent only once.
			if (!drop.CollidUFO) {
				drop.CollidUFO = true;
				Parent.OnUFOTriggerEnter(drop);
			}
		}
	}
}
